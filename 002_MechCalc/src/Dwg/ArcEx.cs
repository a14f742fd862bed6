/*
 * Treats a drawing arc as one segment of a boundary and computes its signed share of the enclosed
 * area and of the values from the native CalcSettings.grx entries. The constructor copies the
 * arc's geometry and keeps its sweep as start angle S and end angle E, with E above S. CalcA must
 * run first for each offset, because it sets O and the cosine and sine values that the other Calc
 * methods pass to the native functions. Each result is an antiderivative taken at E minus the same
 * at S, multiplied by the inherited Sign.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;

using NordaRia.DatabaseServices;
using NordaRia.Geometry;

using Mechcalc.Utility;

namespace Mechcalc.Dwg
{
    class ArcEx : CircleEx
    {
        /// <summary>
        /// Each native entry is called twice per quantity, once at E and once at S, with R, the
        /// center offset O and that angle's cosine and sine; only the difference of the two calls
        /// is used.
        /// </summary>
        [DllImport("CalcSettings.grx", 
            EntryPoint = "ArcSx", 
            CallingConvention = CallingConvention.Cdecl)]
        public static extern double ArcSx(double R, double ox, double oy, double th, double cos, double sin);
        [DllImport("CalcSettings.grx", 
            EntryPoint = "ArcSy", 
            CallingConvention = CallingConvention.Cdecl)]
        public static extern double ArcSy(double R, double ox, double oy, double th, double cos, double sin);
        [DllImport("CalcSettings.grx", 
            EntryPoint = "ArcIxx", 
            CallingConvention = CallingConvention.Cdecl)]
        public static extern double ArcIxx(double R, double ox, double oy, double th, double cos, double sin);
        [DllImport("CalcSettings.grx", 
            EntryPoint = "ArcIyy", 
            CallingConvention = CallingConvention.Cdecl)]
        public static extern double ArcIyy(double R, double ox, double oy, double th, double cos, double sin);
        [DllImport("CalcSettings.grx", 
            EntryPoint = "ArcIxy", 
            CallingConvention = CallingConvention.Cdecl)]
        public static extern double ArcIxy(double R, double ox, double oy, double th, double cos, double sin);

        private double S { get; set; }
        private double E { get; set; }

        private double CS { get; set; }
        private double CE { get; set; }
        private double SS { get; set; }
        private double SE { get; set; }
        #region コンストラクタ
        public ArcEx(Arc arc, bool isReverse) : base()
        {
            Sp = arc.StartPoint;
            Ep = arc.EndPoint;
            C = arc.Center;
            R = arc.Radius;

            S = arc.StartAngle;
            E = arc.EndAngle;
            // Wrapping E past S keeps the sweep positive. For example, S=3π/2 and E=π/2 become
            // E=5π/2, a sweep of π, and both the area formula and the candidate range test depend
            // on this.
            if (E < S) { E += 2.0 * Math.PI; }

            if (isReverse) { Reverse(); }
        }
        #endregion

        public override double CalcA(Vector3d ofs)
        {
            // O is the center measured from the offset point; CalcSx through CalcIxy reuse O and
            // the cached cosines and sines, so they are only meaningful after CalcA for the same
            // offset.
            O = C - ofs;

            CS = Math.Cos(S);
            CE = Math.Cos(E);
            SS = Math.Sin(S);
            SE = Math.Sin(E);

            // f is the antiderivative of (x dy − y dx)/2 along x = O.X + R cos θ, y = O.Y + R sin
            // θ, so f(E) − f(S) is the area swept from the offset point. For example, R=1,
            // O=(0,0), S=0, E=π/2 gives π/4 − 0 = π/4, a quarter disc.
            Func<double, double, double, double> f = (th, cos, sin) => 
                R * (-cos * O.Y + sin * O.X + R * th) / 2.0;

            var A = f(E, CE, SE) - f(S, CS, SS);

            Logger.Log.DebugFormat("Arc area={0} * {1:F4} S={2:F4} E={3:F4}", Sign, A, MathEx.RoundAngle(S), MathEx.RoundAngle(E));

            return Sign * A;
        }
        public override double CalcSx()
        {
            double EX = ArcSx(R, O.X, O.Y, E, CE, SE);
            double SX = ArcSx(R, O.X, O.Y, S, CS, SS);

            return Sign * (EX - SX);
        }
        public override double CalcSy()
        {
            double EY = ArcSy(R, O.X, O.Y, E, CE, SE);
            double SY = ArcSy(R, O.X, O.Y, S, CS, SS);

            return Sign * (EY - SY);
        }
        public override double CalcIxx()
        {
            var EIxx = ArcIxx(R, O.X, O.Y, E, CE, SE);
            var SIxx = ArcIxx(R, O.X, O.Y, S, CS, SS);

            return Sign * (EIxx - SIxx);
        }
        public override double CalcIyy()
        {
            var EIyy = ArcIyy(R, O.X, O.Y, E, CE, SE);
            var SIyy = ArcIyy(R, O.X, O.Y, S, CS, SS);

            return Sign * (EIyy - SIyy);
        }
        public override double CalcIxy()
        {
            var EIxy = ArcIxy(R, O.X, O.Y, E, CE, SE);
            var SIxy = ArcIxy(R, O.X, O.Y, S, CS, SS);

            return Sign * (EIxy - SIxy);
        }
        public override List<Vector3d> GetScStCandidates(Point3d ofs, double ang)
        {
            Func<double, Vector3d> vec = (d) =>
            {
                Matrix3d m3d = Matrix3d.Rotation(d, Vector3d.ZAxis, Point3d.Origin);
                Vector3d xvec = R * Vector3d.XAxis.TransformBy(m3d);
                return C - ofs + xvec;
            };
            // Both endpoints are always candidates; the arc points at ang and ang+π are added only
            // when they lie strictly inside the sweep.
            List<Vector3d> vecs = new List<Vector3d>(){ vec(S), vec(E) };
            Action<double> f = (rad) =>
            {
                rad = MathEx.NormalizeAngle(rad);
                // Shifting by 2π puts the angle in the same turn as the wrapped E. For example,
                // with S=3π/2 and E=5π/2, an angle normalized to 0 becomes 2π and is added.
                if (rad < S) { rad += 2.0 * Math.PI; }
                if (rad > S && rad < E) { vecs.Add(vec(rad)); }
            };
            f(ang);
            f(ang + Math.PI);
            return vecs;
        }
    }
}
