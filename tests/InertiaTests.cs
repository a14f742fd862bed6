using System;
using System.Linq;
using NordaRia.DatabaseServices;
using Xunit;

namespace Tests
{
    public class InertiaTests
    {
        // INERTIA_VALUE: 版, I1, I2, Ieff, Sc, St, A, 主方向, 荷重方向, たわみ方向
        private static double[] Values(Region region)
        {
            return HostRun.XData(region, "INERTIA_VALUE").Skip(1).Cast<double>().ToArray();
        }

        private static Region Result(NordaRia.ApplicationServices.Document doc)
        {
            return HostRun.Entities(doc).OfType<Region>().Single(r => HostRun.XData(r, "INERTIA_VALUE") != null);
        }

        [Fact]
        public void RectangleGivesAreaSecondMomentAndSectionModulus()
        {
            var doc = HostRun.Run(HostRun.Rectangle + "inertia\n50,25\n\n", out _);
            double[] v = Values(Result(doc));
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
            Assert.Equal(Math.PI * (50 * 50 - 30 * 30), Values(Result(doc))[5], 6);
            Circle centroid = HostRun.Entities(doc).OfType<Circle>().Single(c => HostRun.XData(c, "INERTIA_REGION") != null);
            Assert.Equal(0, centroid.Center.DistanceTo(NordaRia.Geometry.Point3d.Origin), 6);
        }

        [Fact]
        public void HoleIsSubtracted()
        {
            var doc = HostRun.Run(HostRun.Rectangle + "LINE\n30,15\n70,15\n70,35\n30,35\n30,15\n\ninertia\n10,10\n\n", out _);
            double[] v = Values(Result(doc));
            Assert.Equal(4200, v[5], 6);
            Assert.Equal(1015000, v[2], 3);
        }

        [Fact]
        public void ArcEdgeAndCircularHoleAreIntegrated()
        {
            // 100x50 の右端に半径 25 の半円、中に半径 10 の円の穴
            var doc = HostRun.Run("LINE\n100,50\n0,50\n0,0\n100,0\n\nARC\n100,0\n125,25\n100,50\nCIRCLE\n50,25\n10\ninertia\n20,10\n\n", out _);
            Assert.Equal(5000 + System.Math.PI * 25 * 25 / 2 - System.Math.PI * 100, Values(Result(doc))[5], 6);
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
        public void DoubleClickOnAResultRecalculatesItOnce()
        {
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
            var doc = HostRun.Run(HostRun.Rectangle + "inertia\n200,200\n", out string output);
            Assert.Contains("閉じた領域が見つかりません。", output);
            Assert.Equal(4, HostRun.Entities(doc).Count);
        }
    }
}
