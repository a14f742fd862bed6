// Stand-in helper: plane (OCS) axes, angles and circular-arc geometry shared by the curve entities.
using System;
using NordaRia.Geometry;

namespace NordaRia.DatabaseServices
{
    internal static partial class CurveMath
    {
        internal const double TwoPi = 2.0 * Math.PI;

        // X and Y axes of the plane with this normal (the CAD's arbitrary-axis rule).
        internal static void PlaneAxes(Vector3d normal, out Vector3d xAxis, out Vector3d yAxis)
        {
            Vector3d n = normal.GetNormal();
            if (Math.Abs(n.X) < 1.0 / 64.0 && Math.Abs(n.Y) < 1.0 / 64.0)
            {
                xAxis = Vector3d.YAxis.CrossProduct(n).GetNormal();
            }
            else
            {
                xAxis = Vector3d.ZAxis.CrossProduct(n).GetNormal();
            }
            yAxis = n.CrossProduct(xAxis).GetNormal();
        }

        internal static double NormalizeAngle(double angle)
        {
            angle %= TwoPi;
            if (angle < 0.0)
            {
                angle += TwoPi;
            }
            return angle >= TwoPi ? 0.0 : angle;
        }

        internal static Point3d PointOnCircle(Point3d center, Vector3d normal, double radius, double angle)
        {
            Vector3d xAxis, yAxis;
            PlaneAxes(normal, out xAxis, out yAxis);
            return center + xAxis * (radius * Math.Cos(angle)) + yAxis * (radius * Math.Sin(angle));
        }

        // Angle of a point seen from the center, in the plane of the normal, in [0, 2pi).
        internal static double AngleOfPoint(Point3d center, Vector3d normal, Point3d point)
        {
            Vector3d xAxis, yAxis;
            PlaneAxes(normal, out xAxis, out yAxis);
            Vector3d v = point - center;
            return NormalizeAngle(Math.Atan2(v.DotProduct(yAxis), v.DotProduct(xAxis)));
        }

        // Counter-clockwise sweep from start to end angle, in [0, 2pi).
        internal static double Sweep(double startAngle, double endAngle)
        {
            return NormalizeAngle(endAngle - startAngle);
        }

        // Extents of the arc from startAngle sweeping counter-clockwise: the end points and the axis extremes inside the sweep.
        internal static Extents3d ArcExtents(Point3d center, Vector3d normal, double radius, double startAngle, double sweep)
        {
            Vector3d xAxis, yAxis;
            PlaneAxes(normal, out xAxis, out yAxis);
            var builder = new ExtentsBuilder();
            builder.Add(center + xAxis * (radius * Math.Cos(startAngle)) + yAxis * (radius * Math.Sin(startAngle)));
            double endAngle = startAngle + sweep;
            builder.Add(center + xAxis * (radius * Math.Cos(endAngle)) + yAxis * (radius * Math.Sin(endAngle)));
            double[] ax = { xAxis.X, xAxis.Y, xAxis.Z };
            double[] ay = { yAxis.X, yAxis.Y, yAxis.Z };
            for (int k = 0; k < 3; k++)
            {
                if (ax[k] == 0.0 && ay[k] == 0.0)
                {
                    continue;
                }
                // Coordinate k along the arc is r (ax cos t + ay sin t): extreme at t = atan2(ay, ax) and t + pi.
                double t0 = Math.Atan2(ay[k], ax[k]);
                for (int j = 0; j < 2; j++)
                {
                    double t = t0 + j * Math.PI;
                    if (sweep >= TwoPi || Sweep(startAngle, t) <= sweep)
                    {
                        builder.Add(center + xAxis * (radius * Math.Cos(t)) + yAxis * (radius * Math.Sin(t)));
                    }
                }
            }
            return builder.ToExtents();
        }

        // Signed area term (x dy - y dx)/2 of the arc traversed from its start angle through the sweep, seen in the XY plane.
        internal static double ArcAreaTerm(Point3d center, Vector3d normal, double radius, double startAngle, double sweep)
        {
            Point3d start = PointOnCircle(center, normal, radius, startAngle);
            double a = Math.Atan2(start.Y - center.Y, start.X - center.X);
            // The sweep turns counter-clockwise about the normal; seen from +Z it turns the other way when the normal points down.
            double s = normal.Z < 0.0 ? -sweep : sweep;
            double b = a + s;
            return (radius * radius * s + radius * center.X * (Math.Sin(b) - Math.Sin(a)) - radius * center.Y * (Math.Cos(b) - Math.Cos(a))) / 2.0;
        }

        // Normal of a plane after a transform: the transformed normal, unit length.
        internal static Vector3d TransformNormal(Vector3d normal, Matrix3d transform)
        {
            return normal.TransformBy(transform).GetNormal();
        }

        // Uniform scale factor of a transform in the plane of the normal.
        internal static double PlaneScale(Vector3d normal, Matrix3d transform)
        {
            Vector3d xAxis, yAxis;
            PlaneAxes(normal, out xAxis, out yAxis);
            return xAxis.TransformBy(transform).Length;
        }
    }
}
