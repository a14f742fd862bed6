// Stand-in for the CAD's arc entity: counter-clockwise about its normal from StartAngle to EndAngle (radians, in [0, 2pi)).
using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbArc")]
    public partial class Arc : Curve
    {
        private Point3d m_center;
        private Vector3d m_normal = Vector3d.ZAxis;
        private double m_radius;
        private double m_startAngle;
        private double m_endAngle;

        public Arc(Point3d center, double radius, double startAngle, double endAngle)
            : this(center, Vector3d.ZAxis, radius, startAngle, endAngle)
        {
        }

        public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle)
        {
            m_center = center;
            m_normal = normal.GetNormal();
            m_radius = radius;
            m_startAngle = CurveMath.NormalizeAngle(startAngle);
            m_endAngle = CurveMath.NormalizeAngle(endAngle);
        }

        public Point3d Center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public double Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        public Vector3d Normal
        {
            get { return m_normal; }
            set { m_normal = value.GetNormal(); }
        }

        public double StartAngle
        {
            get { return m_startAngle; }
            set { m_startAngle = CurveMath.NormalizeAngle(value); }
        }

        public double EndAngle
        {
            get { return m_endAngle; }
            set { m_endAngle = CurveMath.NormalizeAngle(value); }
        }

        public override Point3d StartPoint
        {
            get { return CurveMath.PointOnCircle(m_center, m_normal, m_radius, m_startAngle); }
        }

        public override Point3d EndPoint
        {
            get { return CurveMath.PointOnCircle(m_center, m_normal, m_radius, m_endAngle); }
        }

        // Counter-clockwise angle from start to end.
        internal double Sweep
        {
            get { return CurveMath.Sweep(m_startAngle, m_endAngle); }
        }

        public override Extents3d GeometricExtents
        {
            get { return CurveMath.ArcExtents(m_center, m_normal, m_radius, m_startAngle, Sweep); }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Point3d start = StartPoint.TransformBy(transform);
            Point3d end = EndPoint.TransformBy(transform);
            // Non-uniform scale goes unrefused here, unlike the CAD, which throws; the radius
            // takes the scale of the plane's X axis only.
            m_radius *= CurveMath.PlaneScale(m_normal, transform);
            m_center = m_center.TransformBy(transform);
            m_normal = CurveMath.TransformNormal(m_normal, transform);
            if (transform.LinearDeterminant < 0.0)
            {
                // A mirror turns the arc round: it now runs counter-clockwise from the image of its end.
                Point3d swap = start;
                start = end;
                end = swap;
            }
            m_startAngle = CurveMath.AngleOfPoint(m_center, m_normal, start);
            m_endAngle = CurveMath.AngleOfPoint(m_center, m_normal, end);
        }

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            double angle = CurveMath.AngleOfPoint(m_center, m_normal, givenPoint);
            if (extend || CurveMath.Sweep(m_startAngle, angle) <= Sweep)
            {
                return CurveMath.PointOnCircle(m_center, m_normal, m_radius, angle);
            }
            Point3d start = StartPoint, end = EndPoint;
            return givenPoint.DistanceTo(start) <= givenPoint.DistanceTo(end) ? start : end;
        }
    }
}
