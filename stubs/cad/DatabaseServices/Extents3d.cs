// Stand-in for the CAD's 3D extents (axis-aligned bounding box).
using NordaRia.Geometry;

namespace NordaRia.DatabaseServices
{
    public partial struct Extents3d
    {
        private Point3d m_min;
        private Point3d m_max;

        public Extents3d(Point3d min, Point3d max)
        {
            m_min = min;
            m_max = max;
        }

        public Point3d MinPoint
        {
            get { return m_min; }
        }

        public Point3d MaxPoint
        {
            get { return m_max; }
        }

        public void AddPoint(Point3d point)
        {
            m_min = new Point3d(System.Math.Min(m_min.X, point.X), System.Math.Min(m_min.Y, point.Y), System.Math.Min(m_min.Z, point.Z));
            m_max = new Point3d(System.Math.Max(m_max.X, point.X), System.Math.Max(m_max.Y, point.Y), System.Math.Max(m_max.Z, point.Z));
        }
    }

    // Builds extents from points without a starting box (the first point starts it).
    internal sealed partial class ExtentsBuilder
    {
        private Extents3d m_extents;
        private bool m_empty = true;

        internal void Add(Point3d point)
        {
            if (m_empty)
            {
                m_extents = new Extents3d(point, point);
                m_empty = false;
            }
            else
            {
                m_extents.AddPoint(point);
            }
        }

        internal void Add(Extents3d extents)
        {
            Add(extents.MinPoint);
            Add(extents.MaxPoint);
        }

        // The extents, or an InvalidExtents error when nothing was added.
        internal Extents3d ToExtents()
        {
            if (m_empty)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidExtents);
            }
            return m_extents;
        }
    }
}
