/*
 * Gives one straight segment's signed contributions to area, static moments and moments of inertia
 * about an offset origin. CalcA must run first. It converts the endpoints to coordinates relative
 * to the offset, stores them in a, b, c, d as half-differences and midpoints, and returns the
 * segment's area term. The moment methods pass those four stored values to native routines in
 * CalcSettings.grx and scale the results by the inherited sign.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using NordaRia.GraphicsSystem;
using NordaRia.Runtime;
using Mechcalc.Utility;

namespace Mechcalc.Dwg
{
    internal class LineEx:EntityEx
    {
        #region 外部 C++ 引用 //////////////////////////////
        [DllImport("CalcSettings.grx", EntryPoint = "LineSx", CallingConvention = CallingConvention.Cdecl)]
        public static extern double LineSx(double a, double b, double c, double d);

        [DllImport("CalcSettings.grx", EntryPoint = "LineSy", CallingConvention = CallingConvention.Cdecl)]
        public static extern double LineSy(double a, double b, double c, double d);

        [DllImport("CalcSettings.grx", EntryPoint = "LineIxx", CallingConvention = CallingConvention.Cdecl)]
        public static extern double LineIxx(double a, double b, double c, double d);

        [DllImport("CalcSettings.grx", EntryPoint = "LineIyy", CallingConvention = CallingConvention.Cdecl)]
        public static extern double LineIyy(double a, double b, double c, double d);

        [DllImport("CalcSettings.grx", EntryPoint = "LineIxy", CallingConvention = CallingConvention.Cdecl)]
        public static extern double LineIxy(double a, double b, double c, double d);
        #endregion //////////////////////////////

        #region 属性 //////////////////////////////
        private double a { get; set; }

        private double b { get; set; }

        private double c { get; set; }

        private double d { get; set; }
        #endregion //////////////////////////////

        #region 构造函数 //////////////////////////////
        /// <summary>
        /// Only the endpoints are copied. Sign stays +1 unless a caller invokes Reverse.
        /// </summary>
        public LineEx(Line line)
        {
            base.Sp = line.StartPoint;
            base.Ep = line.EndPoint;
        }
        #endregion //////////////////////////////

        #region CalcA //////////////////////////////
        /// <summary>
        /// 计算几何A
        /// </summary>
        public override double CalcA(Vector3d ofs)
        {
            var relSp = Sp - ofs;
            var relEp = Ep - ofs;
            // a and c are half the x and y extents, and b and d are the midpoint coordinates, all
            // relative to ofs. The moment methods read these four values, so they reflect the most
            // recent CalcA call.
            this.a = (relEp.X - relSp.X) / 2;
            this.b = (relEp.X + relSp.X) / 2;
            this.c = (relEp.Y - relSp.Y) / 2;
            this.d = (relEp.Y + relSp.Y) / 2;
            // b*c - a*d simplifies to (x1*y2 - x2*y1)/2, the signed area of the triangle formed by
            // ofs, Sp and Ep. For example, Sp (1,0) and Ep (0,1) with a zero offset give a=-0.5,
            // b=0.5, c=0.5, d=0.5, so the area is 0.5. Summed around a closed loop, these terms
            // give the loop's signed area.
            var area = -a * d + b * c;

            // The log shows the unsigned area with the absolute endpoints, not the offset ones.
            Logger.Log.DebugFormat("Line area={0:F4} Sp({1:F4}, {2:F4}) Ep({3:F4}, {4:F4})",  area, Sp.X, Sp.Y, Ep.X, Ep.Y);

            return Sign * area;
        }
        #endregion //////////////////////////////

        #region CalcSx,CalcSy //////////////////////////////
        /// <summary>
        /// 计算静距Sx
        /// </summary>
        public override double CalcSx()
        {
            // If CalcA has not run yet, a, b, c and d have never been assigned.
            return Sign * LineSx(a, b, c, d);

        }

        /// <summary>
        /// 计算静距Sy
        /// </summary>
        public override double CalcSy()
        {
            return Sign * LineSy(a, b, c, d);
        }
        #endregion //////////////////////////////

        #region CalcIxx,CalcIyy,CalcIxy //////////////////////////////
        /// <summary>
        /// 计算惯性矩
        /// </summary>
        public override double CalcIxx()
        {
            return Sign * LineIxx(a, b, c, d);
        }

        public override double CalcIyy()
        {
            return Sign * LineIyy(a, b, c, d);
        }

        /// <summary>
        /// The product moment is negated with the rest when the segment is reversed.
        /// </summary>
        public override double CalcIxy()
        {
            return Sign * LineIxy(a, b, c, d);
        }
        #endregion //////////////////////////////

        #region GetScStCandidates //////////////////////////////
        /// <summary>
        /// 获取 Sc和St 的候选点 (相对ofs的向量)
        /// </summary>
        public override List<Vector3d> GetScStCandidates(Point3d ofs, double ang)
        {
            // The candidates are the two endpoints as vectors from ofs, and ang is not used for a
            // line.
            var candidates = new List<Vector3d>() { Sp - ofs, Ep - ofs }; 
            return candidates;

        }
        #endregion //////////////////////////////



    }
}
