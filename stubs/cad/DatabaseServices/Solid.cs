// Stand-in for the CAD's 2D solid (filled triangle or quadrilateral).
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbSolid")]
    public partial class Solid : Entity
    {
        private Point3d[] m_points = new Point3d[4];

        public Solid(Point3d point1, Point3d point2, Point3d point3) : this(point1, point2, point3, point3)
        {
        }

        public Solid(Point3d point1, Point3d point2, Point3d point3, Point3d point4)
        {
            m_points = new[] { point1, point2, point3, point4 };
        }

        public Point3d GetPointAt(short index)
        {
            if (index < 0 || index > 3)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            }
            return m_points[index];
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                var builder = new ExtentsBuilder();
                foreach (var p in m_points)
                {
                    builder.Add(p);
                }
                return builder.ToExtents();
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            for (int i = 0; i < 4; i++)
            {
                m_points[i] = m_points[i].TransformBy(transform);
            }
        }

        internal override void OnCloned()
        {
            m_points = (Point3d[])m_points.Clone();
        }
    }
}
