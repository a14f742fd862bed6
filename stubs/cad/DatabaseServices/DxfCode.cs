// Stand-in for the CAD's DXF group codes (those of extended data).
namespace NordaRia.DatabaseServices
{
    public enum DxfCode
    {
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001,
        ExtendedDataControlString = 1002,
        ExtendedDataHandle = 1005,
        // The same group as ExtendedDataHandle: a handle in extended data.
        ExtendedDataObjectHandle = 1005,
        ExtendedDataReal = 1040,
    }
}
