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

        public static Vector2d XAxis
        {
            get { return new Vector2d(1.0, 0.0); }
        }

        public static Vector2d YAxis
        {
            get { return new Vector2d(0.0, 1.0); }
        }

        public double X
        {
            get { return m_x; }
        }

        public double Y
        {
            get { return m_y; }
        }

        public double Length
        {
            get { return Math.Sqrt(m_x * m_x + m_y * m_y); }
        }

        // Angle from the X axis, counter-clockwise, in [0, 2pi).
        public double Angle
        {
            get
            {
                double a = Math.Atan2(m_y, m_x);
                return a < 0.0 ? a + 2.0 * Math.PI : a;
            }
        }

        public Vector2d GetNormal()
        {
            double len = Length;
            return len == 0.0 ? this : new Vector2d(m_x / len, m_y / len);
        }

        public double DotProduct(Vector2d vector)
        {
            return m_x * vector.m_x + m_y * vector.m_y;
        }

        // Angle between the vectors, in [0, pi].
        public double GetAngleTo(Vector2d vector)
        {
            return Math.Abs(Math.Atan2(m_x * vector.m_y - m_y * vector.m_x, DotProduct(vector)));
        }

        public bool IsEqualTo(Vector2d vector)
        {
            return IsEqualTo(vector, Tolerance.Global);
        }

        public bool IsEqualTo(Vector2d vector, Tolerance tolerance)
        {
            return (this - vector).Length <= tolerance.EqualVector;
        }

        public static Vector2d operator +(Vector2d a, Vector2d b)
        {
            return new Vector2d(a.m_x + b.m_x, a.m_y + b.m_y);
        }

        public static Vector2d operator -(Vector2d a, Vector2d b)
        {
            return new Vector2d(a.m_x - b.m_x, a.m_y - b.m_y);
        }

        public static Vector2d operator -(Vector2d vector)
        {
            return new Vector2d(-vector.m_x, -vector.m_y);
        }

        public static Vector2d operator *(Vector2d vector, double factor)
        {
            return new Vector2d(vector.m_x * factor, vector.m_y * factor);
        }

        public static Vector2d operator *(double factor, Vector2d vector)
        {
            return new Vector2d(vector.m_x * factor, vector.m_y * factor);
        }

        public static Vector2d operator /(Vector2d vector, double divisor)
        {
            return new Vector2d(vector.m_x / divisor, vector.m_y / divisor);
        }

        public static bool operator ==(Vector2d a, Vector2d b)
        {
            return a.IsEqualTo(b);
        }

        public static bool operator !=(Vector2d a, Vector2d b)
        {
            return !a.IsEqualTo(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2d && ((Vector2d)obj).m_x == m_x && ((Vector2d)obj).m_y == m_y;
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
