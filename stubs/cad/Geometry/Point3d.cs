// Stand-in for the CAD's 3D point.
using System;

namespace NordaRia.Geometry
{
    public partial struct Point3d
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Point3d(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public static Point3d Origin
        {
            get { return new Point3d(0.0, 0.0, 0.0); }
        }

        public double X
        {
            get { return m_x; }
        }

        public double Y
        {
            get { return m_y; }
        }

        public double Z
        {
            get { return m_z; }
        }

        public double DistanceTo(Point3d point)
        {
            return (point - this).Length;
        }

        public bool IsEqualTo(Point3d point)
        {
            return IsEqualTo(point, Tolerance.Global);
        }

        public bool IsEqualTo(Point3d point, Tolerance tolerance)
        {
            return DistanceTo(point) <= tolerance.EqualPoint;
        }

        public Point3d TransformBy(Matrix3d transform)
        {
            double x = transform[0, 0] * m_x + transform[0, 1] * m_y + transform[0, 2] * m_z + transform[0, 3];
            double y = transform[1, 0] * m_x + transform[1, 1] * m_y + transform[1, 2] * m_z + transform[1, 3];
            double z = transform[2, 0] * m_x + transform[2, 1] * m_y + transform[2, 2] * m_z + transform[2, 3];
            double w = transform[3, 0] * m_x + transform[3, 1] * m_y + transform[3, 2] * m_z + transform[3, 3];
            if (w != 1.0 && w != 0.0)
            {
                return new Point3d(x / w, y / w, z / w);
            }
            return new Point3d(x, y, z);
        }

        public static Point3d operator +(Point3d point, Vector3d vector)
        {
            return new Point3d(point.m_x + vector.X, point.m_y + vector.Y, point.m_z + vector.Z);
        }

        public static Point3d operator -(Point3d point, Vector3d vector)
        {
            return new Point3d(point.m_x - vector.X, point.m_y - vector.Y, point.m_z - vector.Z);
        }

        public static Vector3d operator -(Point3d a, Point3d b)
        {
            return new Vector3d(a.m_x - b.m_x, a.m_y - b.m_y, a.m_z - b.m_z);
        }

        public static bool operator ==(Point3d a, Point3d b)
        {
            return a.IsEqualTo(b);
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            return !a.IsEqualTo(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3d && ((Point3d)obj).m_x == m_x && ((Point3d)obj).m_y == m_y && ((Point3d)obj).m_z == m_z;
        }

        public override int GetHashCode()
        {
            return m_x.GetHashCode() ^ (m_y.GetHashCode() * 397) ^ (m_z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return string.Format("({0},{1},{2})", m_x, m_y, m_z);
        }
    }
}
