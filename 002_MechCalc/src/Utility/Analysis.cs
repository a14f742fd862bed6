/*
 * Solves a straight beam by the direct stiffness method, then derives section forces, deflections
 * and graph points from the result. Run prepares the nodes by moving each distributed load
 * intensity into Wz and adding fixed-end equivalents. It then converts the nodes to StructSiji,
 * calls Solve and writes the displacements and reactions back. Solve merges coincident nodes,
 * assembles axial and bending element stiffness, drops constrained directions and solves the rest
 * by Gauss elimination. It returns false when the reduced system is singular. GetForce,
 * GetDeflection, GetMaxDeflection and GetGraph read nodes already processed by Run, and positions
 * enter them in mm (PosX/1000).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mechcalc.Model;

namespace Mechcalc.Utility
{
    /// <summary>
    /// 梁の解析（剛性マトリクス法）
    /// 単位：位置 PosX mm、解析の長さ L・Span m、力 N、モーメント N·m、分布荷重 N/m、
    ///       EI N·m²（= E[N/mm²]·I[mm⁴]·1e-6）、EA N（= E[N/mm²]·A[mm²]）、変位 m、回転角 rad（たわみの表示は mm）
    /// 符号：x は線の始点→終点が正、z は線の左側（左から右への線では上）が正、モーメント・回転角は反時計回りが正
    ///       曲げモーメント Mb は z の負側が引張（下側引張）となる向きを正、せん断力 S は切断位置より左の部分に働く z 方向の力の和
    /// </summary>
    internal static class Analysis
    {
        /// <summary>同一点とみなす長さ(m)</summary>
        private const double Eps = 1e-9;

        #region 解析プロシージャー
        /// <summary>
        /// 解析プロシージャー
        /// siji[i].L は節点 i から i+1 までの長さ（0 は同一点）で、その間を梁要素とする
        /// IsValidFx/Fz/M が 1 の方向は荷重既知（自由）、0 の方向は拘束（変位 0、反力未知）
        /// 分布荷重は等価節点荷重として Fz, M に入れておく（Wz は要素内の値の計算用）
        /// 出力：Dx, Dz, Dm に変位、拘束方向の Fx, Fz, M に支点に作用する力（反力の符号反転）
        /// </summary>
        /// <param name="siji">節点</param>
        /// <param name="ei">曲げ剛性 N·m²</param>
        /// <param name="ea">軸剛性 N</param>
        /// <returns>false:不安定で解けない</returns>
        public static bool Solve(StructSiji[] siji, double ei, double ea)
        {
            var n = siji.Length;
            // Empty input or non-positive stiffness returns false before any node is touched.
            if (n == 0 || ei <= 0 || ea <= 0) { return false; }

            // 同一点の節点をまとめる
            var grp = new int[n];
            for (int i = 1; i < n; i++)
            {
                // A node starts a new group only when the previous segment has length. For L = [2,
                // 0, 3, …], grp is [0, 1, 1, 2]: nodes 1 and 2 share group 1, which gives 9
                // degrees of freedom.
                grp[i] = grp[i - 1] + (siji[i - 1].L > Eps ? 1 : 0);
            }
            // Each group owns three consecutive degrees of freedom: x at offset 0, z at 1 and
            // rotation at 2.
            var dof = (grp[n - 1] + 1) * 3;
            var k = new double[dof, dof];
            var p = new double[dof];
            var fix = new bool[dof];
            for (int i = 0; i < n; i++)
            {
                var g = grp[i] * 3;
                p[g] += siji[i].Fx;
                p[g + 1] += siji[i].Fz;
                p[g + 2] += siji[i].M;
                // Loads of merged nodes are summed. A direction is fixed if any node of the group
                // constrains it.
                fix[g] |= siji[i].IsValidFx == 0;
                fix[g + 1] |= siji[i].IsValidFz == 0;
                fix[g + 2] |= siji[i].IsValidM == 0;
            }
            // 要素剛性を重ね合わせ
            for (int i = 0; i < n - 1; i++)
            {
                // Zero-length segments add no element, because their end nodes were merged into
                // one group.
                if (siji[i].L > Eps)
                {
                    AddElement(k, grp[i] * 3, grp[i + 1] * 3, siji[i].L, ei, ea);
                }
            }

            // 自由度の連立方程式を解く
            var free = Enumerable.Range(0, dof).Where(a => !fix[a]).ToArray();
            // Fixed directions have zero displacement, so their rows and columns drop out. Only
            // the free-by-free block of K and the free loads remain.
            var a2 = new double[free.Length, free.Length];
            var b = new double[free.Length];
            for (int r = 0; r < free.Length; r++)
            {
                for (int c = 0; c < free.Length; c++)
                {
                    a2[r, c] = k[free[r], free[c]];
                }
                b[r] = p[free[r]];
            }
            var kmax = 0.0;
            // The pivot tolerance is relative to the largest stiffness entry. A smaller pivot
            // means the supports leave a mechanism, and Solve reports it as unsolvable.
            foreach (var v in k) { kmax = Math.Max(kmax, Math.Abs(v)); }
            if (!GaussSolve(a2, b, kmax * 1e-12)) { return false; }
            var d = new double[dof];
            // Fixed directions stay 0 in d.
            for (int r = 0; r < free.Length; r++) { d[free[r]] = b[r]; }

            // 拘束方向の反力 R = K·d - P
            var react = new double[dof];
            for (int r = 0; r < dof; r++)
            {
                if (!fix[r]) { continue; }
                var kd = 0.0;
                for (int c = 0; c < dof; c++) { kd += k[r, c] * d[c]; }
                // For a fixed row, P still contains any load applied there (for example an
                // equivalent fixed-end load), so it is subtracted from K·d.
                react[r] = kd - p[r];
            }

            // 出力（同一点で最初に拘束した節点に反力、他の拘束節点は 0）
            var done = new bool[dof];
            // A free direction keeps its input load. For a constrained direction, the first node
            // of a merged group in array order receives the sign-reversed reaction and later ones
            // receive 0, so the reaction is not reported twice.
            Func<byte, int, double, double> output = (isValid, r, f) =>
            {
                if (isValid != 0) { return f; }
                if (done[r]) { return 0.0; }
                done[r] = true;
                return -react[r];
            };
            for (int i = 0; i < n; i++)
            {
                var g = grp[i] * 3;
                // Every node in a group gets the same displacement.
                siji[i].Dx = d[g];
                siji[i].Dz = d[g + 1];
                siji[i].Dm = d[g + 2];
                siji[i].Fx = output(siji[i].IsValidFx, g, siji[i].Fx);
                siji[i].Fz = output(siji[i].IsValidFz, g + 1, siji[i].Fz);
                siji[i].M = output(siji[i].IsValidM, g + 2, siji[i].M);
            }
            return true;
        }

        /// <summary>梁要素（軸・曲げ）の剛性を加える</summary>
        private static void AddElement(double[,] k, int g1, int g2, double l, double ei, double ea)
        {
            // Axial stiffness EA/L couples only the x freedoms of the two ends.
            var ka = ea / l;
            var idx = new[] { g1, g2 };
            var ke = new[,] { { ka, -ka }, { -ka, ka } };
            for (int r = 0; r < 2; r++)
            {
                for (int c = 0; c < 2; c++)
                {
                    k[idx[r], idx[c]] += ke[r, c];
                }
            }
            // This is the Euler–Bernoulli bending matrix on (z, θ) at both ends. With L = 2 and EI
            // = 8, kb = 1, and the entries are ±12, ±12 (6L), 16 (4L²) and 8 (2L²).
            var kb = ei / (l * l * l);
            idx = new[] { g1 + 1, g1 + 2, g2 + 1, g2 + 2 };
            ke = new[,]
            {
                { 12 * kb, 6 * l * kb, -12 * kb, 6 * l * kb },
                { 6 * l * kb, 4 * l * l * kb, -6 * l * kb, 2 * l * l * kb },
                { -12 * kb, -6 * l * kb, 12 * kb, -6 * l * kb },
                { 6 * l * kb, 2 * l * l * kb, -6 * l * kb, 4 * l * l * kb },
            };
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    k[idx[r], idx[c]] += ke[r, c];
                }
            }
        }

        /// <summary>ガウスの消去法（部分ピボット選択）、解は b に入る</summary>
        private static bool GaussSolve(double[,] a, double[] b, double tol)
        {
            // Both a and b are overwritten. When this returns false, b is left partly eliminated.
            var n = b.Length;
            for (int c = 0; c < n; c++)
            {
                var pr = c;
                for (int r = c + 1; r < n; r++)
                {
                    // The row with the largest absolute value in the column becomes the pivot,
                    // which limits round-off growth.
                    if (Math.Abs(a[r, c]) > Math.Abs(a[pr, c])) { pr = r; }
                }
                if (Math.Abs(a[pr, c]) <= tol) { return false; }
                if (pr != c)
                {
                    for (int j = 0; j < n; j++)
                    {
                        var t = a[c, j]; a[c, j] = a[pr, j]; a[pr, j] = t;
                    }
                    var tb = b[c]; b[c] = b[pr]; b[pr] = tb;
                }
                for (int r = c + 1; r < n; r++)
                {
                    var f = a[r, c] / a[c, c];
                    if (f == 0.0) { continue; }
                    // The loop starts at column c because the columns to its left are already zero
                    // below the diagonal.
                    for (int j = c; j < n; j++) { a[r, j] -= f * a[c, j]; }
                    b[r] -= f * b[c];
                }
            }
            // Back substitution overwrites b from the last row up, reusing solved entries as it
            // goes.
            for (int r = n - 1; r >= 0; r--)
            {
                var s = b[r];
                for (int j = r + 1; j < n; j++) { s -= a[r, j] * b[j]; }
                b[r] = s / a[r, r];
            }
            return true;
        }
        #endregion

        #region 解析の手順
        /// <summary>
        /// Siji.ToInputData の節点を解析する
        /// 分布荷重（DStart の Fz が N/m の強さ）は Wz に移し、固定端反力を Efz, Em として等価荷重に置き換え、
        /// 解析後は拘束方向の反力を Rfx, Rfz, Rm に保持する
        /// </summary>
        /// <returns>false:不安定で解けない</returns>
        public static bool Run(List<Siji> nodes, double ei, double ea)
        {
            // The loop stops one short of the end, so a DStart on the last node is never
            // processed. The node after each DStart is taken as its DEnd.
            for (int i = 0; i < nodes.Count - 1; i++)
            {
                var ds = nodes[i];
                if (ds.Type != SijiType.DStart) { continue; }
                // 次の節点は区間終わり（DEnd）
                var de = nodes[i + 1];
                var l = ds.L;
                ds.Wz = ds.Fz;
                ds.Fz = 0.0;
                // 両端固定梁の固定端反力
                ds.Efz += -ds.Wz * l / 2;
                // For example, Wz = −1000 N/m and l = 2 add +1000 to both Efz values, +333.3 to
                // the start Em and −333.3 to the end Em. The += lets a node that ends one interval
                // and starts another accumulate both contributions.
                ds.Em += -ds.Wz * l * l / 12;
                de.Efz += -ds.Wz * l / 2;
                de.Em += ds.Wz * l * l / 12;
            }
            nodes.ForEach(a => a.SubstEquiv());

            // The order is kept, so data[i] belongs to nodes[i] when the results are copied back.
            var data = nodes.Select(a => a.GetStructSiji()).ToArray();
            if (!Solve(data, ei, ea)) { return false; }
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].SetStructSiji(data[i]);
            }
            nodes.ForEach(a => a.KeepReaction());
            nodes.ForEach(a => Logger.Log.Debug(a.ToString()));
            return true;
        }
        #endregion

        #region 断面力・たわみ
        /// <summary>節点に働く外力（荷重＋反力、等価荷重は元に戻す）</summary>
        private static void NodeForce(Siji a, out double pz, out double m)
        {
            // The applied load, the fixed-end term and the reaction together give the total nodal
            // force acting on the beam.
            pz = a.Fz + a.Efz + a.Rfz;
            m = a.M + a.Em + a.Rm;
        }

        /// <summary>位置 x(m) の断面力</summary>
        /// <param name="nodes">解析後の節点</param>
        /// <param name="x">位置 m</param>
        /// <param name="right">true:x の直後（x にある荷重を含む） false:x の直前</param>
        /// <param name="s">せん断力 N</param>
        /// <param name="mb">曲げモーメント N·m</param>
        public static void GetForce(List<Siji> nodes, double x, bool right, out double s, out double mb)
        {
            // Forces are summed over everything left of x, which is the free body that defines S
            // and Mb.
            s = 0.0;
            mb = 0.0;
            foreach (var a in nodes)
            {
                var xa = a.PosX / 1000;
                // A node exactly at x (within Eps) counts only when right is true. Calling at a
                // node's position with false, then true, exposes the jump there.
                if (right ? xa > x + Eps : xa > x - Eps) { continue; }
                NodeForce(a, out var pz, out var m);
                s += pz;
                // The force acts at arm x−xa, and the node moment enters with a minus sign under
                // this file's sign convention.
                mb += pz * (x - xa) - m;
                if (a.Wz != 0.0)
                {
                    var l = Math.Min(a.L, x - xa);
                    if (l > 0.0)
                    {
                        // Only the part of the load span left of x counts, with its resultant at
                        // the middle of that part. With Wz = −1000, L = 2 and x−xa = 1, S gains
                        // −1000 and Mb gains −500.
                        s += a.Wz * l;
                        mb += a.Wz * l * (x - xa - l / 2);
                    }
                }
            }
        }

        /// <summary>位置 x(m) のたわみ m（要素内はエルミート補間＋分布荷重の両端固定たわみ）</summary>
        public static double GetDeflection(List<Siji> nodes, double x, double ei)
        {
            // At a shared node the earlier element matches first.
            for (int i = 0; i < nodes.Count - 1; i++)
            {
                var a = nodes[i];
                var x1 = a.PosX / 1000;
                var l = a.L;
                if (l <= Eps || x < x1 - Eps || x > x1 + l + Eps) { continue; }
                var b = nodes[i + 1];
                var xi = Math.Min(Math.Max(x - x1, 0.0), l);
                var t = xi / l;
                // These are Hermite cubics. At t = 0 they give a.Dz and at t = 1 they give b.Dz,
                // and the rotation terms are scaled by l.
                var w = (1 - 3 * t * t + 2 * t * t * t) * a.Dz + l * (t - 2 * t * t + t * t * t) * a.Dm
                      + (3 * t * t - 2 * t * t * t) * b.Dz + l * (-t * t + t * t * t) * b.Dm;
                // The fixed-fixed deflection under uniform load is zero at both ends, so the nodal
                // values are unchanged. At midspan of l = 2 it adds Wz/(24·EI).
                w += a.Wz * xi * xi * (l - xi) * (l - xi) / (24 * ei);
                return w;
            }
            // When x lies outside every element, the Dz of the last node at that position is
            // returned, or 0 when there is none.
            var last = nodes.LastOrDefault(a => Math.Abs(a.PosX / 1000 - x) <= Eps);
            return last != null ? last.Dz : 0.0;
        }

        /// <summary>最大たわみ（絶対値最大）</summary>
        /// <param name="x">位置 m</param>
        /// <returns>たわみ m</returns>
        public static double GetMaxDeflection(List<Siji> nodes, double ei, out double x)
        {
            var dmax = 0.0;
            x = 0.0;
            for (int i = 0; i < nodes.Count; i++)
            {
                var x1 = nodes[i].PosX / 1000;
                // Each element is sampled at 101 points. A zero-length segment contributes only
                // its own position.
                var cnt = nodes[i].L > Eps ? 100 : 0;
                for (int j = 0; j <= cnt; j++)
                {
                    var xx = x1 + nodes[i].L * j / Math.Max(cnt, 1);
                    var d = GetDeflection(nodes, xx, ei);
                    // Absolute values are compared but the signed value is kept. The small margin
                    // lets the first location win ties, and with zero deflection everywhere the
                    // result stays 0 at x = 0.
                    if (Math.Abs(d) > Math.Abs(dmax) + 1e-15)
                    {
                        dmax = d;
                        x = xx;
                    }
                }
            }
            return dmax;
        }
        #endregion

        #region グラフ
        /// <summary>
        /// 曲げモーメント・せん断力のグラフの点（X:位置 mm、Z:値）
        /// 節点位置は直前・直後の 2 点、区間は分割点、分布荷重区間の曲げの頂点も加え、極値に印を付ける
        /// </summary>
        /// <param name="nodes">解析後の節点</param>
        /// <param name="isMb">true:曲げモーメント false:せん断力</param>
        /// <param name="isAutoSplit">自動分割（分布荷重区間のみ 10 分割）</param>
        /// <param name="splitCount">区間の分割数</param>
        public static List<MinMaxPoint> GetGraph(List<Siji> nodes, bool isMb, bool isAutoSplit, int splitCount)
        {
            Func<double, bool, double> value = (x, right) =>
            {
                GetForce(nodes, x, right, out var s, out var mb);
                return isMb ? mb : s;
            };
            var positions = nodes.Select(a => a.PosX / 1000).OrderBy(a => a).ToList();
            var xs = new List<double>();
            // Sorted positions closer than Eps are collapsed, so merged nodes become one
            // breakpoint.
            positions.ForEach(a => { if (xs.Count == 0 || a - xs.Last() > Eps) { xs.Add(a); } });

            var pts = new List<MinMaxPoint>();
            Action<double, double> add = (x, z) =>
            {
                var last = pts.LastOrDefault();
                // A point identical in X and Z to the previous one is skipped, so a continuous
                // node yields one point and a jump yields two points at the same X.
                if (last != null && Math.Abs(last.X - x * 1000) < 1e-9 && Math.Abs(last.Z - z) <= 1e-9 * (1 + Math.Abs(z))) { return; }
                pts.Add(new MinMaxPoint(x * 1000, z));
            };
            for (int i = 0; i < xs.Count - 1; i++)
            {
                var x0 = xs[i];
                var x1 = xs[i + 1];
                // An interval counts as loaded if any node's distributed load span overlaps it.
                var isDist = nodes.Any(a => a.Wz != 0.0 && a.PosX / 1000 < x1 - Eps && a.PosX / 1000 + a.L > x0 + Eps);
                var cnt = isAutoSplit ? (isDist ? 10 : 1) : Math.Max(splitCount, 1);
                // With cnt = 4 on 0…2 m, the interior points are 0.5, 1 and 1.5. With cnt = 1 the
                // list is empty.
                var list = Enumerable.Range(1, cnt - 1).Select(j => x0 + (x1 - x0) * j / cnt).ToList();
                if (isMb && isDist)
                {
                    // せん断力 0 の位置（放物線の頂点）
                    GetForce(nodes, x0, true, out var s0, out _);
                    GetForce(nodes, x1, false, out var s1, out _);
                    if (s0 * s1 < 0)
                    {
                        // Shear is linear under uniform load, so interpolation finds its zero
                        // exactly. For s0 = 1000, s1 = −3000 on 0…2, the point is 0.5.
                        list.Add(x0 + (x1 - x0) * s0 / (s0 - s1));
                        list.Sort();
                    }
                }
                // The start takes the right-side value and the end the left-side value, so jumps
                // at nodes appear as vertical steps.
                add(x0, value(x0, true));
                list.ForEach(x => add(x, value(x, true)));
                add(x1, value(x1, false));
            }
            MarkKyokuti(pts);
            return pts;
        }

        /// <summary>極値に印を付ける（最大・最小と、増減が変わる点、端の極値）</summary>
        private static void MarkKyokuti(List<MinMaxPoint> pts)
        {
            if (pts.Count == 0) { return; }
            var vmax = pts.Max(a => Math.Abs(a.Z));
            var tol = vmax * 1e-9 + 1e-12;
            // When every value is near zero, nothing is marked.
            if (vmax <= tol) { return; }
            Func<int, int, int> slope = (i, j) =>
            {
                var d = pts[j].Z - pts[i].Z;
                return d > tol ? 1 : d < -tol ? -1 : 0;
            };
            for (int i = 0; i < pts.Count; i++)
            {
                if (Math.Abs(pts[i].Z) <= tol) { continue; }
                // Slopes are reduced to −1, 0 or 1 using the tolerance, so flat runs count as 0
                // and never produce a sign change.
                var prev = i > 0 ? slope(i - 1, i) : 0;
                var next = i < pts.Count - 1 ? slope(i, i + 1) : 0;
                if (i == 0 || i == pts.Count - 1)
                {
                    // 端：基線から値の向きに離れていくならば極値
                    var edge = i == 0 ? -next : prev;
                    // An end point is marked when it lies further from zero than its neighbour on
                    // the side of its own sign.
                    if (edge != 0 && edge == Math.Sign(pts[i].Z)) { pts[i].IsKyokuti = true; }
                }
                else if (prev * next < 0)
                {
                    pts[i].IsKyokuti = true;
                }
            }
            // The global maximum and minimum are marked as well. On ties the first point in order
            // wins, because the sort is stable.
            var max = pts.OrderByDescending(a => a.Z).First();
            if (max.Z > tol) { max.IsKyokuti = true; }
            var min = pts.OrderBy(a => a.Z).First();
            if (min.Z < -tol) { min.IsKyokuti = true; }
        }
        #endregion
    }
}
