// Stand-in for the CAD's circle entity (center in world coordinates, in the plane of its normal).
using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbCircle")]
    public partial class Circle : Curve
    {
        private Point3d m_center;
        private Vector3d m_normal = Vector3d.ZAxis;
        private double m_radius;

        public Circle(Point3d center, Vector3d normal, double radius)
        {
            m_center = center;
            m_normal = normal.GetNormal();
            m_radius = radius;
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

        // Start and end are the point at angle 0 of the circle's plane.
        public override Point3d StartPoint
        {
            get { return CurveMath.PointOnCircle(m_center, m_normal, m_radius, 0.0); }
        }

        public override Point3d EndPoint
        {
            get { return CurveMath.PointOnCircle(m_center, m_normal, m_radius, 0.0); }
        }

        public override Extents3d GeometricExtents
        {
            get { return CurveMath.ArcExtents(m_center, m_normal, m_radius, 0.0, CurveMath.TwoPi); }
        }

        public override void TransformBy(Matrix3d transform)
        {
            // An uneven scale in the circle's plane does not fail here: the radius takes the scale
            // of the plane's X axis alone, while the CAD refuses non-uniform scaling of a circle.
            m_radius *= CurveMath.PlaneScale(m_normal, transform);
            m_center = m_center.TransformBy(transform);
            m_normal = CurveMath.TransformNormal(m_normal, transform);
        }

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            double angle = CurveMath.AngleOfPoint(m_center, m_normal, givenPoint);
            return CurveMath.PointOnCircle(m_center, m_normal, m_radius, angle);
        }
    }
}
