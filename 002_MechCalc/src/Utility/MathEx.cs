/*
 * Static helpers for angles in radians and a near-zero test that uses a fixed tolerance of 1e-10.
 */
using System;

namespace Mechcalc.Utility
{
    /// <summary>数学関数</summary>
    internal static class MathEx
    {
        /// <summary>ゼロ判定の許容誤差</summary>
        private const double Epsilon = 1.0e-10;

        /// <summary>ラジアンを度に変換し、1/10秒で丸め込んで小数点以下4桁で四捨五入</summary>
        public static double RoundAngle(double rad)
        {
            var deg = rad * 180.0 / Math.PI;
            // 36000 steps per degree is a tenth of a second, for example 0.5 rad is 28.6478898°,
            // which becomes 1031324.03 steps, rounds to 1031324 and gives back 28.6478889°, and
            // then 28.6479. Math.Round rounds an exact half to the even neighbour.
            var tenthSec = Math.Round(deg * 36000.0) / 36000.0;
            return Math.Round(tenthSec, 4);
        }

        /// <summary>角度(ラジアン)を0以上2π未満にする</summary>
        public static double NormalizeAngle(double rad)
        {
            var twoPi = 2.0 * Math.PI;
            // The % keeps the sign of the dividend, so the result lies in (-2π, 2π), for example
            // -π/2 stays -π/2 and is then lifted to 3π/2.
            rad %= twoPi;
            if (rad < 0.0)
            {
                rad += twoPi;
            }
            // A tiny negative value such as -1e-17 plus 2π rounds to exactly 2π in double
            // precision, and this step brings it back to 0.
            if (rad >= twoPi)
            {
                rad -= twoPi;
            }
            return rad;
        }

        /// <summary>ゼロ判定</summary>
        public static bool IsZero(double value)
        {
            return Math.Abs(value) < Epsilon;
        }
    }
}
