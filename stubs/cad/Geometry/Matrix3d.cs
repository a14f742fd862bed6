// Stand-in for the CAD's 4x4 transformation matrix (row-major, column vectors: p' = M * p).
using System;
using System.Text;

namespace NordaRia.Geometry
{
    public partial struct Matrix3d
    {
        // Null for a default-constructed matrix, which reads as all zeros.
        private readonly double[] m_data;

        /// <summary>
        /// This is internal here, while the CAD's constructor from 16 values is public.
        /// </summary>
        internal Matrix3d(double[] data)
        {
            if (data == null || data.Length != 16)
            {
                throw new ArgumentException("16 values expected", nameof(data));
            }
            m_data = (double[])data.Clone();
        }

        public double this[int row, int column]
        {
            get
            {
                if (row < 0 || row > 3 || column < 0 || column > 3)
                {
                    throw new IndexOutOfRangeException();
                }
                return m_data == null ? 0.0 : m_data[row * 4 + column];
            }
        }

        public static Matrix3d Identity
        {
            get
            {
                return new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
            }
        }

        public static Matrix3d Displacement(Vector3d vector)
        {
            return new Matrix3d(new double[] { 1, 0, 0, vector.X, 0, 1, 0, vector.Y, 0, 0, 1, vector.Z, 0, 0, 0, 1 });
        }

        // Rotation by angle (radians, right-handed about axis) around the line through center.
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1.0 - c;
            double r00 = t * u.X * u.X + c, r01 = t * u.X * u.Y - s * u.Z, r02 = t * u.X * u.Z + s * u.Y;
            double r10 = t * u.X * u.Y + s * u.Z, r11 = t * u.Y * u.Y + c, r12 = t * u.Y * u.Z - s * u.X;
            double r20 = t * u.X * u.Z - s * u.Y, r21 = t * u.Y * u.Z + s * u.X, r22 = t * u.Z * u.Z + c;
            return new Matrix3d(new double[]
            {
                r00, r01, r02, center.X - (r00 * center.X + r01 * center.Y + r02 * center.Z),
                r10, r11, r12, center.Y - (r10 * center.X + r11 * center.Y + r12 * center.Z),
                r20, r21, r22, center.Z - (r20 * center.X + r21 * center.Y + r22 * center.Z),
                0, 0, 0, 1
            });
        }

        // Matrix with the given columns: x, y, z axes and translation (used for block and OCS transforms).
        internal static Matrix3d FromAxes(Vector3d xAxis, Vector3d yAxis, Vector3d zAxis, Point3d origin)
        {
            return new Matrix3d(new double[]
            {
                xAxis.X, yAxis.X, zAxis.X, origin.X,
                xAxis.Y, yAxis.Y, zAxis.Y, origin.Y,
                xAxis.Z, yAxis.Z, zAxis.Z, origin.Z,
                0, 0, 0, 1
            });
        }

        // Determinant of the 3x3 linear part: negative for a mirroring transform.
        internal double LinearDeterminant
        {
            get
            {
                return this[0, 0] * (this[1, 1] * this[2, 2] - this[1, 2] * this[2, 1])
                     - this[0, 1] * (this[1, 0] * this[2, 2] - this[1, 2] * this[2, 0])
                     + this[0, 2] * (this[1, 0] * this[2, 1] - this[1, 1] * this[2, 0]);
            }
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[i, k] * b[k, j];
                    }
                    r[i * 4 + j] = sum;
                }
            }
            return new Matrix3d(r);
        }

        public override string ToString()
        {
            var sb = new StringBuilder("(");
            for (int i = 0; i < 4; i++)
            {
                sb.AppendFormat("{0}({1},{2},{3},{4})", i > 0 ? "," : "", this[i, 0], this[i, 1], this[i, 2], this[i, 3]);
            }
            return sb.Append(")").ToString();
        }
    }
}
