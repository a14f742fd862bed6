// Stand-in for the CAD's colour methods.
namespace NordaRia.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195,
    }
}
