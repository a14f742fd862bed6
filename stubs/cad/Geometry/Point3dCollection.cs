// Stand-in for the CAD's list of 3D points.
using System;
using System.Collections.ObjectModel;

namespace NordaRia.Geometry
{
    public partial class Point3dCollection : Collection<Point3d>, IDisposable
    {
        public Point3dCollection()
        {
        }

        public void Dispose()
        {
        }
    }
}
