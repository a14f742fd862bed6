// Stand-in for the CAD's curve entity base: end points, closest point and distance along the curve.
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    public abstract partial class Curve : Entity
    {
        protected Curve()
        {
        }

        public virtual Point3d StartPoint
        {
            get { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
            set { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        }

        public virtual Point3d EndPoint
        {
            get { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
            set { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        }

        public virtual Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            throw new Runtime.Exception(ErrorStatus.NotApplicable);
        }

        // Distance along the curve from its start to the point (taken to the curve first).
        public virtual double GetDistAtPoint(Point3d point)
        {
            throw new Runtime.Exception(ErrorStatus.NotApplicable);
        }
    }
}
