// Stand-in for the CAD's line entity.
using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbLine")]
    public partial class Line : Curve
    {
        private Point3d m_start;
        private Point3d m_end;

        public Line(Point3d startPoint, Point3d endPoint)
        {
            m_start = startPoint;
            m_end = endPoint;
        }

        public override Point3d StartPoint
        {
            get { return m_start; }
            set { m_start = value; }
        }

        public override Point3d EndPoint
        {
            get { return m_end; }
            set { m_end = value; }
        }

        public Vector3d Delta
        {
            get { return m_end - m_start; }
        }

        public double Length
        {
            get { return Delta.Length; }
        }

        // Angle of the line in the XY plane, counter-clockwise from the X axis, in [0, 2pi).
        public double Angle
        {
            get { return CurveMath.NormalizeAngle(Math.Atan2(m_end.Y - m_start.Y, m_end.X - m_start.X)); }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                var builder = new ExtentsBuilder();
                builder.Add(m_start);
                builder.Add(m_end);
                return builder.ToExtents();
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            m_start = m_start.TransformBy(transform);
            m_end = m_end.TransformBy(transform);
        }

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            return m_start + Delta * ParameterOf(givenPoint, extend);
        }

        public override double GetDistAtPoint(Point3d point)
        {
            // A point that is off the line is projected onto it and clamped to its ends here,
            // whereas the CAD's own curve throws for a point that is not on it.
            return Length * ParameterOf(point, false);
        }

        // Parameter (0 at start, 1 at end) of the point projected onto the line.
        private double ParameterOf(Point3d point, bool extend)
        {
            Vector3d d = Delta;
            double lengthSquared = d.DotProduct(d);
            if (lengthSquared == 0.0)
            {
                return 0.0;
            }
            double t = (point - m_start).DotProduct(d) / lengthSquared;
            return extend ? t : Math.Max(0.0, Math.Min(1.0, t));
        }
    }
}
