/*
 * Base type for boundary pieces: it holds start and end points and a +1/-1 sign, and declares the
 * area, moment and candidate-point calls that subclasses override. Unoverridden calls return 0, or
 * null for the candidate list.
 */
using System.Collections.Generic;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using Mechcalc.Utility;

namespace Mechcalc.Dwg
{
    /// <summary>
    /// 工具类 为对应库中类型添加常用方法
    /// </summary>
    internal class EntityEx
    {
        #region 属性 //////////////////////////////
        public Point3d Sp { get; set; } //起点

        public Point3d Ep { get; set; } //终点

        /// <summary>
        /// Reverse multiplies this by -1, so calling it twice restores +1. Subclasses multiply each
        /// result by it.
        /// </summary>
        protected double Sign = 1; //符号
        #endregion //////////////////////////////

        #region 功能函数 //////////////////////////////
        /// <summary>
        /// 反向 
        /// </summary>
        public void Reverse() => Sign *= -1;
        #endregion //////////////////////////////

        #region 虚方法 //////////////////////////////
        /// <summary>
        /// 计算几何A
        /// </summary>
        public virtual double CalcA(Vector3d ofs) => 0;

        /// <summary>
        /// 计算静距Sx
        /// </summary>
        public virtual double CalcSx() => 0;

        /// <summary>
        /// A subclass that overrides only some of these contributes 0 for the rest.
        /// </summary>
        public virtual double CalcSy() => 0;

        public virtual double CalcIxx() => 0;

        public virtual double CalcIyy() => 0;

        public virtual double CalcIxy() => 0;

        /// <summary>
        /// 获取 Sc和St 的候选点 (相对ofs的向量), ang 为方向角
        /// </summary>
        public virtual List<Vector3d> GetScStCandidates(Point3d ofs, double ang) => null;

        #endregion //////////////////////////////
    }
}
