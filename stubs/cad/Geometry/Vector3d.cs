// Stand-in for the CAD's 3D vector.
using System;

namespace NordaRia.Geometry
{
    public partial struct Vector3d
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Vector3d(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public static Vector3d XAxis
        {
            get { return new Vector3d(1.0, 0.0, 0.0); }
        }

        public static Vector3d YAxis
        {
            get { return new Vector3d(0.0, 1.0, 0.0); }
        }

        public static Vector3d ZAxis
        {
            get { return new Vector3d(0.0, 0.0, 1.0); }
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

        public double Length
        {
            get { return Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z); }
        }

        public Vector3d GetNormal()
        {
            double len = Length;
            return len == 0.0 ? this : new Vector3d(m_x / len, m_y / len, m_z / len);
        }

        public double DotProduct(Vector3d vector)
        {
            return m_x * vector.m_x + m_y * vector.m_y + m_z * vector.m_z;
        }

        public Vector3d CrossProduct(Vector3d vector)
        {
            return new Vector3d(m_y * vector.m_z - m_z * vector.m_y,
                                m_z * vector.m_x - m_x * vector.m_z,
                                m_x * vector.m_y - m_y * vector.m_x);
        }

        public Vector3d TransformBy(Matrix3d transform)
        {
            return new Vector3d(transform[0, 0] * m_x + transform[0, 1] * m_y + transform[0, 2] * m_z,
                                transform[1, 0] * m_x + transform[1, 1] * m_y + transform[1, 2] * m_z,
                                transform[2, 0] * m_x + transform[2, 1] * m_y + transform[2, 2] * m_z);
        }

        public bool IsEqualTo(Vector3d vector)
        {
            return IsEqualTo(vector, Tolerance.Global);
        }

        public bool IsEqualTo(Vector3d vector, Tolerance tolerance)
        {
            return (this - vector).Length <= tolerance.EqualVector;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.m_x + b.m_x, a.m_y + b.m_y, a.m_z + b.m_z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.m_x - b.m_x, a.m_y - b.m_y, a.m_z - b.m_z);
        }

        public static Vector3d operator *(Vector3d vector, double factor)
        {
            return new Vector3d(vector.m_x * factor, vector.m_y * factor, vector.m_z * factor);
        }

        public static Vector3d operator *(double factor, Vector3d vector)
        {
            return new Vector3d(vector.m_x * factor, vector.m_y * factor, vector.m_z * factor);
        }

        public static Vector3d operator /(Vector3d vector, double divisor)
        {
            return new Vector3d(vector.m_x / divisor, vector.m_y / divisor, vector.m_z / divisor);
        }

        public static bool operator ==(Vector3d a, Vector3d b)
        {
            return a.IsEqualTo(b);
        }

        public static bool operator !=(Vector3d a, Vector3d b)
        {
            return !a.IsEqualTo(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3d && ((Vector3d)obj).m_x == m_x && ((Vector3d)obj).m_y == m_y && ((Vector3d)obj).m_z == m_z;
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
