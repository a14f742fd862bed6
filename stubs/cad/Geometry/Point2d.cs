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

        public bool IsEqualTo(Point2d point, Tolerance tolerance)
        {
            return GetDistanceTo(point) <= tolerance.EqualPoint;
        }

        public static Vector2d operator -(Point2d a, Point2d b)
        {
            return new Vector2d(a.m_x - b.m_x, a.m_y - b.m_y);
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", m_x, m_y);
        }
    }
}
