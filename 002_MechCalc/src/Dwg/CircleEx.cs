/*
 * Gives a whole circle's signed area, static moments and moments of inertia about a chosen offset
 * point, so it can be combined with other pieces through the EntityEx interface. The constructor
 * stores the center and radius and can flip the sign so the circle counts negatively. CalcA must
 * run first. It saves the center relative to the offset in O, and each moment method then passes O
 * and the radius to a native routine in CalcSettings.grx, scaling the result by the sign.
 */
using System;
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
    internal class CircleEx : EntityEx
    {
        #region 外部 C++ 引用 //////////////////////////////
        [DllImport("CalcSettings.grx", EntryPoint = "CircleSx", CallingConvention = CallingConvention.Cdecl)]
        public static extern double CircleSx(double x, double y, double R);

        [DllImport("CalcSettings.grx", EntryPoint = "CircleSy", CallingConvention = CallingConvention.Cdecl)]
        public static extern double CircleSy(double x, double y, double R);

        [DllImport("CalcSettings.grx", EntryPoint = "CircleIxx", CallingConvention = CallingConvention.Cdecl)]
        public static extern double CircleIxx(double x, double y, double R);

        [DllImport("CalcSettings.grx", EntryPoint = "CircleIyy", CallingConvention = CallingConvention.Cdecl)]
        public static extern double CircleIyy(double x, double y, double R);

        [DllImport("CalcSettings.grx", EntryPoint = "CircleIxy", CallingConvention = CallingConvention.Cdecl)]
        public static extern double CircleIxy(double x, double y, double R);
        #endregion //////////////////////////////

        #region 属性 //////////////////////////////
        protected Point3d C { get; set; }   //圆心点

        protected Point3d O { get; set; }   //转为原点坐标系下的点

        protected double R { get; set; }    //半径
        #endregion //////////////////////////////


        #region 构造函数 //////////////////////////////
        /// <summary>
        /// Passing isReverse as true flips Sign once, so area and every moment of this circle are
        /// negated. For example, a radius 2 circle then yields about -12.566 instead of 12.566.
        /// </summary>
        public CircleEx(Circle circle, bool isReverse)
        {
            C = circle.Center;
            R = circle.Radius;
            if (isReverse)
            {
                Reverse(); //反向
            }
        }
        /// <summary>
        /// Leaves C and R unset. The sign-flipping constructor path is not applied here.
        /// </summary>
        protected CircleEx() { }
        #endregion //////////////////////////////

        #region CalcA //////////////////////////////
        /// <summary>
        /// 计算几何A
        /// </summary>
        public override double CalcA(Vector3d ofs)
        {
            // O is assigned only here. CalcSx through CalcIxy read it, so calling them before
            // CalcA, or after CalcA with a different offset, gives moments about the wrong origin.
            O = C - ofs;

            var area = Math.PI * R * R;

            // The log shows the sign and the unsigned area separately.
            Logger.Log.DebugFormat("Circle area={0} * {1:F4} ",Sign, area);

            return Sign * area;
        }
        #endregion //////////////////////////////

        #region CalcSx,CalcSy //////////////////////////////
        /// <summary>
        /// 计算静距Sx
        /// </summary>
        public override double CalcSx()
        {
            // The native routine gets the center relative to the offset and the radius, and the
            // sign is applied here on the managed side.
            return Sign * CircleSx(O.X, O.Y, R);
        }

        /// <summary>
        /// 计算静距Sy
        /// </summary>
        public override double CalcSy()
        {
            return Sign * CircleSy(O.X, O.Y, R);
        }
        #endregion //////////////////////////////

        #region CalcIxx,CalcIyy,CalcIxy //////////////////////////////
        /// <summary>
        /// 计算惯性矩
        /// </summary>
        public override double CalcIxx()
        {
            // All three inertia methods share O and R from the last CalcA call and negate together
            // when reversed.
            return Sign * CircleIxx(O.X, O.Y, R);
        }

        public override double CalcIyy()
        {
            return Sign * CircleIyy(O.X, O.Y, R);
        }

        public override double CalcIxy()
        {
            return Sign * CircleIxy(O.X, O.Y, R);
        }
        #endregion //////////////////////////////

        #region GetScStCandidates //////////////////////////////
        /// <summary>
        /// 获取 Sc和St 的候选点 (相对ofs的向量)
        /// </summary>
        public override List<Vector3d> GetScStCandidates(Point3d ofs, double ang)
        {
            // Rotating the X axis by ang about Z and scaling by R gives a radius vector along that
            // direction. For example, with ang 0, R 5 and C - ofs = (10, 0), the candidates are
            // (15, 0) and (5, 0).
            var mt = Matrix3d.Rotation(ang, Vector3d.ZAxis, Point3d.Origin);
            var vRXRadius = R * Vector3d.XAxis.TransformBy(mt);
            // The two points are the circle's extreme points along the direction, expressed as
            // vectors from ofs.
            var candidates = new List<Vector3d>()
            {
                C - ofs + vRXRadius,
                C - ofs - vRXRadius
            };

            return candidates;
        }
        #endregion //////////////////////////////

    }
}
