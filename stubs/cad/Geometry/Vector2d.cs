// Stand-in for the CAD's 2D vector.
using System;

namespace NordaRia.Geometry
{
    public partial struct Vector2d
    {
        private readonly double m_x;
        private readonly double m_y;

        public Vector2d(double x, double y)
        {
            m_x = x;
            m_y = y;
        }

        public double Length
        {
            get { return Math.Sqrt(m_x * m_x + m_y * m_y); }
        }
    }
}
