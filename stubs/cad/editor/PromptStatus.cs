// Stand-in for the CAD core's prompt status codes (the native editor's return codes, same numbers as the command line's RT* codes).
namespace Oda
{
    internal enum PromptStatus
    {
        eNone = 5000,
        eNormal = 5100,
        eError = -5001,
        eCancel = -5002,
        eRejected = -5003,
        eKeyword = -5005,
        eModeless = 5027,
        eOther = 5028
    }
}
