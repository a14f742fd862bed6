// Stand-in for the CAD's 3D geometry curve; only used as a type (alignment paths of an input point).
namespace NordaRia.Geometry
{
    public partial class Curve3d
    {
    }
}
