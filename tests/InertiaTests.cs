/*
 * Draws closed areas by script and runs the inertia command with a pick point inside one of them.
 * It then checks the numbers stored as INERTIA_VALUE XData on the result region, and the centroid
 * circle tagged INERTIA_REGION. Expected values come from hand calculation and are compared to the
 * stated number of decimals.
 */
using System;
using System.Linq;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using Xunit;

namespace Tests
{
    public class InertiaTests
    {
        // INERTIA_VALUE: 版, I1, I2, Ieff, Sc, St, A, 主方向, 荷重方向, たわみ方向
        private static double[] Values(Region region)
        {
            // With the version skipped, the indexes are I1 0, I2 1, Ieff 2, Sc 3, St 4, A 5,
            // principal direction 6, load 7 and deflection 8. Cast throws if any remaining value
            // is not a double.
            return HostRun.XData(region, "INERTIA_VALUE").Skip(1).Cast<double>().ToArray();
        }

        private static Region Result(NordaRia.ApplicationServices.Document doc)
        {
            return HostRun.Entities(doc).OfType<Region>().Single(r => HostRun.XData(r, "INERTIA_VALUE") != null);
        }

        // 図心の印の円の中心
        private static Point3d Centroid(NordaRia.ApplicationServices.Document doc)
        {
            return HostRun.Entities(doc).OfType<Circle>().Single(c => HostRun.XData(c, "INERTIA_REGION") != null).Center;
        }

        [Fact]
        public void RectangleGivesAreaSecondMomentAndSectionModulus()
        {
            var doc = HostRun.Run(HostRun.Rectangle + "inertia\n50,25\n\n", out _);
            double[] v = Values(Result(doc));
            // A = 100·50 = 5000, and I2 = 100·50³/12 = 1041666.67 about the horizontal axis, which
            // Ieff equals here. Dividing by the 25 to either edge gives 41666.67; Sc carries a
            // sign, so only its size is compared.
            Assert.Equal(5000, v[5], 6);
            Assert.Equal(1041666.6667, v[1], 3);
            Assert.Equal(1041666.6667, v[2], 3);
            Assert.Equal(41666.6667, v[4], 3);
            Assert.Equal(41666.6667, Math.Abs(v[3]), 3);
        }

        [Fact]
        public void RingHasItsCentroidAtTheCentre()
        {
            var doc = HostRun.Run("CIRCLE\n0,0\n50\nCIRCLE\n0,0\n30\ninertia\n40,0\n\n", out _);
            // The area is π(50²−30²) = 1600π, and the pick at 40,0 lies between the two circles.
            Assert.Equal(Math.PI * (50 * 50 - 30 * 30), Values(Result(doc))[5], 6);
            Assert.Equal(0, Centroid(doc).DistanceTo(Point3d.Origin), 6);
        }

        [Fact]
        public void HoleIsSubtracted()
        {
            var doc = HostRun.Run(HostRun.Rectangle + "LINE\n30,15\n70,15\n70,35\n30,35\n30,15\n\ninertia\n10,10\n\n", out _);
            double[] v = Values(Result(doc));
            // The 40·20 hole removes 800 and leaves 4200. It shares the axis y = 25, so 1041666.67
            // − 40·20³/12 = 1015000.
            Assert.Equal(4200, v[5], 6);
            Assert.Equal(1015000, v[2], 3);
        }

        [Fact]
        public void ArcEdgeAndCircularHoleAreIntegrated()
        {
            // 100x50 の右端に半径 25 の半円、中に半径 10 の円の穴。手計算（上下対称で yg=25）:
            //   Sy = 5000·50 + (π25²/2·100 + 2·25³/3) - π10²·50 → xg = Sy/A = 60.499
            //   I1（縦の軸まわり）= 50·100³/12 + 5000(50-xg)² + π25⁴/8 + 2(100-xg)·2·25³/3 + π25²/2·(100-xg)²
            //                      - π10⁴/4 - π10²(50-xg)² = 7183513.2、I2（横の軸 y=25 まわり）= 100·50³/12 + π25⁴/8 - π10⁴/4 = 1187210.8
            var doc = HostRun.Run("LINE\n100,50\n0,50\n0,0\n100,0\n\nARC\n100,0\n125,25\n100,50\nCIRCLE\n50,25\n10\ninertia\n20,10\n\n", out _);
            // The open three-segment line and the arc through 125,25 close the outline, the circle
            // at 50,25 is the hole, and 20,10 lies between the two.
            double[] v = Values(Result(doc));
            Assert.Equal(5000 + System.Math.PI * 25 * 25 / 2 - System.Math.PI * 100, v[5], 6);
            Assert.Equal(7183513.2, v[0], 1);
            Assert.Equal(1187210.8, v[1], 1);
            Assert.Equal(0, Centroid(doc).DistanceTo(new Point3d(60.499007, 25, 0)), 5);
        }

        [Fact]
        public void UnequalLShapeHasAnInclinedPrincipalDirection()
        {
            // 手計算: Ixx=412500, Iyy=1512500, Ixy=-450000 → tan2θ=-2Ixy/(Ixx-Iyy), θ=70.355°, I1=1673133.5
            var doc = HostRun.Run("LINE\n0,0\n100,0\n100,10\n10,10\n10,60\n0,60\n0,0\n\ninertia\n5,5\n\n", out _);
            double[] v = Values(Result(doc));
            Assert.Equal(70.355, v[6] * 180 / Math.PI, 3);
            Assert.Equal(1673133.5, v[0], 1);
        }

        [Fact]
        public void LShapeUnderAnInclinedLoadGivesIeffDeflectionAndSectionModuli()
        {
            // 80x10 と 10x50 の L（角 0,0）、荷重 30°。手計算: A=1300、図心 (26.538, 16.538)、図心まわり
            //   ∫x²dA=807756.4、∫y²dA=387756.4、∫xy dA=-323076.9。曲率 k = [[∫x², ∫xy], [∫xy, ∫y²]]⁻¹(cos30°, sin30°):
            //   たわみ方向 = k の向き 53.965°、Ieff = 1/|k| = 247014.0（I2 = 212427.1 ではない）。
            //   たわみ方向の縁の距離: (0,0) が -28.986、(80,10) が 26.163 → Sc = Ieff/-28.986 = -8521.87、St = Ieff/26.163 = 9441.52
            var doc = HostRun.Run("LINE\n0,0\n80,0\n80,10\n10,10\n10,60\n0,60\n0,0\n\ninertia\n5,5\n30\n", out _);
            // The 30 after the pick point answers the load-direction prompt, which the other tests
            // leave blank.
            double[] v = Values(Result(doc));
            Assert.Equal(247014.0, v[2], 1);
            Assert.Equal(53.965, v[8] * 180 / Math.PI, 3);
            Assert.Equal(-8521.87, v[3], 2);
            Assert.Equal(9441.52, v[4], 2);
        }

        [Fact]
        public void DoubleClickOnAResultRecalculatesItOnce()
        {
            // GMPOWEREDIT at 52,25, near the centroid 50,25, edits the result there, and 90 sets a
            // new load direction. Afterwards exactly one tagged region, circle and block reference
            // must remain, and v[7] must read π/2.
            var doc = HostRun.Run(HostRun.Rectangle + "inertia\n50,25\n\nGMPOWEREDIT\n52,25\n90\n", out _);
            var results = HostRun.Entities(doc).Where(e => HostRun.XData(e, "INERTIA_REGION") != null).ToList();
            Assert.Single(results.OfType<Region>());
            Assert.Single(results.OfType<Circle>());
            Assert.Single(results.OfType<BlockReference>());
            Assert.Equal(Math.PI / 2, Values(Result(doc))[7], 9);
        }

        [Fact]
        public void PointOutsideEveryAreaChangesNothing()
        {
            // 200,200 lies outside the rectangle, so the message is printed and only the four
            // lines remain.
            var doc = HostRun.Run(HostRun.Rectangle + "inertia\n200,200\n", out string output);
            Assert.Contains("閉じた領域が見つかりません。", output);
            Assert.Equal(4, HostRun.Entities(doc).Count);
        }
    }
}
