// Stand-in for the CAD's region: its boundary kept as loops of lines, arcs and circles. Each curve keeps its own
// geometry and direction as given (a line is never flipped, an arc always runs counter-clockwise); outer loops are
// listed counter-clockwise, hole loops clockwise.
using System;
using System.Collections.Generic;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbRegion")]
    public partial class Region : Entity
    {
        // End points closer than this are shared (allows for the rounding of computed arc end points).
        private const double ChainTolerance = 1e-8;

        private sealed partial class Loop
        {
            internal List<Curve> Curves = new List<Curve>();
            internal bool IsHole;
        }

        private List<Loop> m_loops = new List<Loop>();

        public Region()
        {
        }

        // One region per closed loop found by chaining the curves at shared end points; a circle is a loop by itself.
        // A loop found running clockwise is listed in reverse order (its curves are not flipped); see OrderPair for two curves.
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curves)
        {
            if (curves == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            var regions = new DBObjectCollection();
            var pending = new List<Curve>();
            foreach (var obj in curves)
            {
                if (!(obj is Line || obj is Arc || obj is Circle))
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                var curve = (Curve)obj.CloneDetached();
                if (curve is Circle)
                {
                    regions.Add(NewRegion(new List<Curve> { curve }));
                }
                else
                {
                    pending.Add(curve);
                }
            }
            while (pending.Count > 0)
            {
                var chain = new List<Curve> { pending[0] };
                pending.RemoveAt(0);
                Point3d start = chain[0].StartPoint;
                Point3d current = chain[0].EndPoint;
                bool closed = Near(current, start);
                while (!closed)
                {
                    int next = pending.FindIndex(c => Near(c.StartPoint, current) || Near(c.EndPoint, current));
                    if (next < 0)
                    {
                        break;
                    }
                    Curve curve = pending[next];
                    pending.RemoveAt(next);
                    current = Near(curve.StartPoint, current) ? curve.EndPoint : curve.StartPoint;
                    chain.Add(curve);
                    closed = Near(current, start);
                }
                if (!closed)
                {
                    // Curves that do not close a loop make no region.
                    continue;
                }
                if (chain.Count == 2)
                {
                    OrderPair(chain);
                }
                else if (SignedArea(chain) < 0.0)
                {
                    chain.Reverse();
                }
                regions.Add(NewRegion(chain));
            }
            return regions;
        }

        // Outer areas minus hole areas.
        public double Area
        {
            get
            {
                double area = 0.0;
                foreach (var loop in m_loops)
                {
                    double a = Math.Abs(SignedArea(loop.Curves));
                    area += loop.IsHole ? -a : a;
                }
                return area;
            }
        }

        // Unite: this region takes the other's loops. Subtract: each outer loop of the other becomes a hole of this
        // region, listed in reverse order (clockwise). The other region is left empty.
        public void BooleanOperation(BooleanOperationType operation, Region otherRegion)
        {
            if (otherRegion == null || ReferenceEquals(otherRegion, this))
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            switch (operation)
            {
                case BooleanOperationType.BoolUnite:
                    m_loops.AddRange(otherRegion.m_loops);
                    break;
                case BooleanOperationType.BoolSubtract:
                    foreach (var loop in otherRegion.m_loops)
                    {
                        if (!loop.IsHole)
                        {
                            loop.Curves.Reverse();
                            loop.IsHole = true;
                            m_loops.Add(loop);
                        }
                    }
                    break;
                default:
                    throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
            }
            otherRegion.m_loops = new List<Loop>();
        }

        // Copies of the curves, loop by loop, each loop in its stored order; they take the region's properties.
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var loop in m_loops)
            {
                foreach (var curve in loop.Curves)
                {
                    var piece = (Curve)curve.CloneDetached();
                    CopyPropertiesTo(piece);
                    entitySet.Add(piece);
                }
            }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                var builder = new ExtentsBuilder();
                foreach (var loop in m_loops)
                {
                    foreach (var curve in loop.Curves)
                    {
                        builder.Add(curve.GeometricExtents);
                    }
                }
                return builder.ToExtents();
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            bool mirror = transform.LinearDeterminant < 0.0;
            foreach (var loop in m_loops)
            {
                foreach (var curve in loop.Curves)
                {
                    curve.TransformBy(transform);
                }
                if (mirror)
                {
                    // Keep outer loops counter-clockwise and holes clockwise.
                    loop.Curves.Reverse();
                }
            }
        }

        internal override void OnCloned()
        {
            var loops = new List<Loop>();
            foreach (var loop in m_loops)
            {
                var copy = new Loop { IsHole = loop.IsHole };
                foreach (var curve in loop.Curves)
                {
                    copy.Curves.Add((Curve)curve.CloneDetached());
                }
                loops.Add(copy);
            }
            m_loops = loops;
        }

        private static Region NewRegion(List<Curve> curves)
        {
            var region = new Region();
            region.m_loops.Add(new Loop { Curves = curves });
            return region;
        }

        private static bool Near(Point3d a, Point3d b)
        {
            return a.DistanceTo(b) <= ChainTolerance;
        }

        // Two curves close a loop in either order, so the order cannot tell the direction: it is chosen so that the
        // second curve runs forward (start to end) when the loop is walked counter-clockwise.
        private static void OrderPair(List<Curve> pair)
        {
            // Walked with the first curve forward, the second runs forward when it starts where the first ends.
            bool firstForward = true;
            bool secondForward = Near(pair[1].StartPoint, pair[0].EndPoint);
            if (SignedArea(pair) < 0.0)
            {
                firstForward = false;
                secondForward = !secondForward;
            }
            if (firstForward && !secondForward)
            {
                pair.Reverse();
            }
        }

        // Signed area (counter-clockwise positive) of a loop walked in list order: the first curve runs towards the
        // second, each next curve from the point where the previous one ended.
        private static double SignedArea(List<Curve> curves)
        {
            if (curves.Count == 1)
            {
                var circle = curves[0] as Circle;
                return circle != null ? Math.PI * circle.Radius * circle.Radius : 0.0;
            }
            Point3d current;
            if (curves.Count > 1 && (Near(curves[0].EndPoint, curves[1].StartPoint) || Near(curves[0].EndPoint, curves[1].EndPoint)))
            {
                current = curves[0].StartPoint;
            }
            else
            {
                current = curves[0].EndPoint;
            }
            double area = 0.0;
            foreach (var curve in curves)
            {
                bool forward = Near(curve.StartPoint, current) || !Near(curve.EndPoint, current);
                area += forward ? SegmentArea(curve) : -SegmentArea(curve);
                current = forward ? curve.EndPoint : curve.StartPoint;
            }
            return area;
        }

        // Signed area term (x dy - y dx)/2 of a curve from its start to its end.
        private static double SegmentArea(Curve curve)
        {
            var arc = curve as Arc;
            if (arc != null)
            {
                return CurveMath.ArcAreaTerm(arc.Center, arc.Normal, arc.Radius, arc.StartAngle, arc.Sweep);
            }
            Point3d p = curve.StartPoint, q = curve.EndPoint;
            return (p.X * q.Y - q.X * p.Y) / 2.0;
        }
    }
}
