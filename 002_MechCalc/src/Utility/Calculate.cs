/*
 * Computes the properties of a closed region from its boundary lines, arcs and circles. The
 * results are area, centroid, principal axes and moments, the deflection direction for a given
 * load direction, the effective second moment, and the edge section moduli. Each entity
 * contributes boundary-integral terms measured from the lower-left corner of the extents. The sums
 * are sign-corrected, shifted to the centroid and rotated to the principal axes. All work happens
 * in the constructor. Results are exposed as ValueEx values tagged with a category; Center is in
 * drawing coordinates, while Xg and Yg are measured from the extents' lower-left corner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using Mechcalc.Dwg;
using Mechcalc.Enum;

namespace Mechcalc.Utility
{
    /// <summary>
    /// 断面性能の計算
    /// 角度はすべてラジアン（X軸から反時計回り）で持つ。
    /// </summary>
    internal class Calculate
    {
        #region 計算結果
        /// <summary>全面積</summary>
        public ValueEx A { get; private set; }

        /// <summary>図心位置X（外形の左端から）</summary>
        public ValueEx Xg { get; private set; }

        /// <summary>図心位置Y（外形の下端から）</summary>
        public ValueEx Yg { get; private set; }

        /// <summary>図心（図面座標）</summary>
        public Point3d Center { get; private set; }

        /// <summary>主軸1の方向（0以上π未満）</summary>
        public ValueEx MainAngle1 { get; private set; }

        /// <summary>主軸1まわりの断面２次モーメント（最大）</summary>
        public ValueEx I1 { get; private set; }

        /// <summary>主軸2まわりの断面２次モーメント（最小）</summary>
        public ValueEx I2 { get; private set; }

        /// <summary>荷重方向</summary>
        public ValueEx FAngle { get; private set; }

        /// <summary>たわみ方向（中立軸の法線方向）</summary>
        public ValueEx TawamiAngle { get; private set; }

        /// <summary>有効断面２次モーメント</summary>
        public ValueEx Ieff { get; private set; }

        /// <summary>圧縮縁の断面係数</summary>
        public ValueEx Sc { get; private set; }

        /// <summary>引張縁の断面係数</summary>
        public ValueEx St { get; private set; }
        #endregion

        /// <summary>
        /// 断面性能を計算
        /// </summary>
        /// <param name="entityList">領域の外周・内周の線分・円弧・円</param>
        /// <param name="extents">外周の範囲</param>
        /// <param name="fAngle">荷重方向（ラジアン）</param>
        public Calculate(List<EntityEx> entityList, Extents3d extents, double fAngle)
        {
            // 桁落ちを避けるため外形の左下を原点にして積分する
            var ofs = extents.MinPoint - Point3d.Origin;

            double a = 0.0, sx = 0.0, sy = 0.0, ixx = 0.0, iyy = 0.0, ixy = 0.0;
            foreach (var ent in entityList)
            {
                a += ent.CalcA(ofs); // CalcAで相対座標を準備してから他を計算
                sx += ent.CalcSx();
                sy += ent.CalcSy();
                ixx += ent.CalcIxx();
                iyy += ent.CalcIyy();
                ixy += ent.CalcIxy();
            }
            Logger.Log.DebugFormat("A={0} Sx={1} Sy={2} Ixx={3} Iyy={4} Ixy={5}", a, sx, sy, ixx, iyy, ixy);

            if (MathEx.IsZero(a))
            {
                // A zero total area raises InvalidOperationException.
                throw new InvalidOperationException("面積が0です。");
            }
            if (a < 0.0)
            {
                // 境界が時計回りのときは全体の符号を反転
                a = -a; sx = -sx; sy = -sy; ixx = -ixx; iyy = -iyy; ixy = -ixy;
            }

            // 図心
            var xg = sy / a;
            // Sx is the first moment about the X axis, so it gives the Y centroid. For A = 100 and
            // Sx = 500, yg = 5.
            var yg = sx / a;
            // Adding back MinPoint undoes the integration offset.
            Center = extents.MinPoint + new Vector3d(xg, yg, 0.0);

            // 図心まわりの断面２次モーメント
            var ix = ixx - a * yg * yg;
            // The parallel-axis theorem moves the moments from the local origin to the centroid.
            var iy = iyy - a * xg * xg;
            var ixyG = ixy - a * xg * yg;

            // 主軸：I(φ) = (Ix+Iy)/2 + (Ix-Iy)/2・cos2φ - Ixy・sin2φ が最大になる方向が主軸1
            var mean = (ix + iy) / 2.0;
            var half = (ix - iy) / 2.0;
            var radius = Math.Sqrt(half * half + ixyG * ixyG);
            var mainAngle = 0.0;
            // When radius is negligible against the mean, as for a circle or a square, every
            // direction is principal and the angle stays 0.
            if (radius > 1.0e-9 * Math.Abs(mean))
            {
                // I(φ) = mean + radius·cos(2φ − atan2(−Ixy, half)), so this angle gives the
                // maximum. With Ixy = 0 and Ix > Iy it is 0.
                mainAngle = 0.5 * Math.Atan2(-ixyG, half);
            }
            mainAngle = MathEx.NormalizeAngle(mainAngle);
            // An axis and its reverse are the same axis, so angles at or beyond π are folded back
            // by π.
            if (mainAngle >= Math.PI)
            {
                mainAngle -= Math.PI;
            }
            // Because radius ≥ 0, i1 ≥ i2.
            var i1 = mean + radius;
            var i2 = mean - radius;

            // たわみ方向：主軸1,2方向の荷重成分をそれぞれの剛性で割って合成
            //   主軸1方向の荷重 cosβ は主軸2まわり(I2)の曲げ、主軸2方向の荷重 sinβ は主軸1まわり(I1)の曲げ
            var beta = fAngle - mainAngle;
            // For a load along axis 1 (beta = 0), d1 = 1/I2 and d2 = 0. The deflection then
            // follows axis 1 and Ieff equals I2.
            var d1 = Math.Cos(beta) / i2;
            var d2 = Math.Sin(beta) / i1;
            var tawami = MathEx.NormalizeAngle(mainAngle + Math.Atan2(d2, d1));

            // 有効断面２次モーメント：中立軸からの距離 y で応力が σ = M・y / Ieff となる値
            //   （＝中立軸まわりの断面２次モーメント / cos(中立軸とモーメント軸のなす角)。
            //     対称断面では中立軸まわりの断面２次モーメントそのもの）
            var ieff = 1.0 / Math.Sqrt(d1 * d1 + d2 * d2);

            // 縁の断面係数 Sn = Ieff / y（y は中立軸からたわみ方向を正とする距離）
            //   荷重方向側（y > 0）を引張縁、反対側（y < 0）を圧縮縁とする（単純梁の正の曲げ）。
            //   Sc = 圧縮縁の Sn の最大値（負の値：最も遠い縁）
            //   St = 引張縁の Sn の最小値（正の値：最も遠い縁）
            var normal = new Vector3d(Math.Cos(tawami), Math.Sin(tawami), 0.0);
            var distances = entityList
                .SelectMany(e => e.GetScStCandidates(Center, tawami))
                .Select(v => v.DotProduct(normal))
                .ToList();
            // Min and Max throw if the entities supply no candidates.
            var yMin = distances.Min();
            var yMax = distances.Max();
            // With Ieff = 1000, yMin = −20 and yMax = 10, Sc = −50 and St = 100. A side with no
            // candidate gives 0.
            var sc = yMin < 0.0 ? ieff / yMin : 0.0;
            var st = yMax > 0.0 ? ieff / yMax : 0.0;

            A = new ValueEx(a, ValueCategory.Area);
            Xg = new ValueEx(xg, ValueCategory.Center);
            Yg = new ValueEx(yg, ValueCategory.Center);
            MainAngle1 = new ValueEx(mainAngle, ValueCategory.Angle);
            I1 = new ValueEx(i1, ValueCategory.I);
            I2 = new ValueEx(i2, ValueCategory.I);
            FAngle = new ValueEx(MathEx.NormalizeAngle(fAngle), ValueCategory.Angle);
            TawamiAngle = new ValueEx(tawami, ValueCategory.Angle);
            Ieff = new ValueEx(ieff, ValueCategory.I);
            Sc = new ValueEx(sc, ValueCategory.ScSt);
            St = new ValueEx(st, ValueCategory.ScSt);
        }
    }
}
