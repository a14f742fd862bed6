// Stand-in for the CAD's error codes (the values the stand-in and its callers use).
namespace NordaRia.Runtime
{
    public enum ErrorStatus
    {
        OK = 0,
        NotImplementedYet = 1,
        NotApplicable = 2,
        InvalidInput = 3,
        UnknownHandle = 13,
        NullObjectId = 16,
        KeyNotFound = 22,
        DuplicateKey = 23,
        InvalidIndex = 24,
        AlreadyInDb = 26,
        InvalidExtents = 30,
        WrongDatabase = 35,
        NoDatabase = 36,
        WasErased = 37,
        LockViolation = 38,
    }
}
