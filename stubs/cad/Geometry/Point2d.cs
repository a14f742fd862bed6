// Stand-in for the CAD's 2D point.
using System;

namespace NordaRia.Geometry
{
    public partial struct Point2d
    {
        private readonly double m_x;
        private readonly double m_y;

        public Point2d(double x, double y)
        {
            m_x = x;
            m_y = y;
        }

        public static Point2d Origin
        {
            get { return new Point2d(0.0, 0.0); }
        }

        public double X
        {
            get { return m_x; }
        }

        public double Y
        {
            get { return m_y; }
        }

        public double GetDistanceTo(Point2d point)
        {
            return (point - this).Length;
        }

        public bool IsEqualTo(Point2d point)
        {
            return IsEqualTo(point, Tolerance.Global);
        }

        public bool IsEqualTo(Point2d point, Tolerance tolerance)
        {
            return GetDistanceTo(point) <= tolerance.EqualPoint;
        }

        public static Point2d operator +(Point2d point, Vector2d vector)
        {
            return new Point2d(point.m_x + vector.X, point.m_y + vector.Y);
        }

        public static Point2d operator -(Point2d point, Vector2d vector)
        {
            return new Point2d(point.m_x - vector.X, point.m_y - vector.Y);
        }

        public static Vector2d operator -(Point2d a, Point2d b)
        {
            return new Vector2d(a.m_x - b.m_x, a.m_y - b.m_y);
        }

        public static bool operator ==(Point2d a, Point2d b)
        {
            return a.IsEqualTo(b);
        }

        public static bool operator !=(Point2d a, Point2d b)
        {
            return !a.IsEqualTo(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point2d && ((Point2d)obj).m_x == m_x && ((Point2d)obj).m_y == m_y;
        }

        public override int GetHashCode()
        {
            return m_x.GetHashCode() ^ (m_y.GetHashCode() * 397);
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", m_x, m_y);
        }
    }
}
