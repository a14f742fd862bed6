/*
 * Checks the plug-in's defline command against hand calculations, and checks that it refuses bad
 * input and that a redraw replaces the old result. Each script draws a 100 by 50 rectangle and
 * runs inertia on it, then draws each 1000 mm beam with its support and load blocks and runs
 * defline on it. Each run's output is cut out of the combined text at its command echo.
 */
using System.Linq;
using NordaRia.DatabaseServices;
using Xunit;

namespace Tests
{
    public class DeflineTests
    {
        // 断面 100x50（I=1041666.67mm4）の結果の上の点と、長さ 1000mm の梁（y の高さ）、支持・荷重のブロック
        private const string Section = "LINE\n0,-200\n100,-200\n100,-150\n0,-150\n0,-200\n\ninertia\n50,-175\n\n";

        /// <summary>
        /// An insert such as "GEFBWK 500@ FZ=-1000" becomes the block name, then the point 500,y,
        /// then FZ=-1000 as a further answer. defline then picks the beam at 250,y and the section
        /// result at 52,-175, and takes the defaults for the blank answers.
        /// </summary>
        private static string Beam(int y, params string[] inserts)
        {
            string script = $"LINE\n0,{y}\n1000,{y}\n\n";
            foreach (string insert in inserts)
                script += "INSERT\n" + insert.Replace("@", $",{y}").Replace(" ", "\n") + "\n\n";
            return script + $"defline\n250,{y}\n52,-175\n\n\n\n\nNo\nNo\nYes\nYes\n";
        }

        [Fact]
        public void ReactionsMomentsAndDeflectionAgreeWithHandCalculation()
        {
            HostRun.Run(Section
                + Beam(0, "GEFBWF 0@", "GEFBWL 1000@", "GEFBWK 500@ FZ=-1000")
                + Beam(3000, "GEFBWELPPP 0@", "GEFBWK 1000@ FZ=-1000")
                + Beam(6000, "GEFBWF 0@", "GEFBWL 1000@", "GEFBWQ 0@ W=-2000 END=1000")
                + Beam(9000, "GEFBWE 0@", "GEFBWL 1000@", "GEFBWK 500@ FZ=-1000"), out string output);
            // Skip(1) drops the text before the first run, so runs[i] holds the output of the i-th
            // beam.
            string[] runs = output.Split(new[] { "コマンド: defline" }, System.StringSplitOptions.None).Skip(1).ToArray();
            // 単純梁の中央集中荷重: P/2, PL/4, PL^3/48EI
            Assert.Contains("固定支持 x=0.0mm : Rfx=0.0N Rfz=500N", runs[0]);
            Assert.Contains("移動支持 x=1000mm : Rfz=500N", runs[0]);
            Assert.Contains("最大曲げモーメント Mb=250N·m (x=500mm)", runs[0]);
            // With P=1000N, L=1000mm and I=1041666.67mm4, δ=0.09756mm matches an E of about
            // 205000N/mm2 taken from the defaults.
            Assert.Contains("最大たわみ δ=-0.09756mm (x=500mm)", runs[0]);
            // 片持ち梁の先端荷重: P, PL
            Assert.Contains("固定 x=0.0mm : Rfx=0.0N Rfz=1000N Rm=1000N·m", runs[1]);
            // 単純梁の等分布荷重: wL^2/8
            Assert.Contains("最大曲げモーメント Mb=250N·m (x=500mm)", runs[2]);
            // 固定・ピン（不静定）の中央集中荷重: 固定端 3PL/16
            Assert.Contains("固定 x=0.0mm : Rfx=0.0N Rfz=687.5N Rm=187.5N·m", runs[3]);
        }

        [Fact]
        public void OneSupportAndBadMaterialAreRefused()
        {
            // The first beam has only one support block. In the second beam's script, the third
            // answer after the section pick is abc instead of blank.
            var doc = HostRun.Run(Section + Beam(0, "GEFBWL 1000@", "GEFBWK 500@ FZ=-1000")
                + Beam(3000, "GEFBWF 0@", "GEFBWL 1000@").Replace("\n\n\n\n\nNo", "\n\n\nabc\n\nNo"), out string output);
            Assert.Contains("支持が不十分です。", output);
            Assert.Contains("材料の入力が不正です。", output);
            Assert.Empty(HostRun.Entities(doc).OfType<Polyline>());
        }

        [Fact]
        public void DoubleClickOnAGraphRedrawsOneResult()
        {
            string beam = Beam(0, "GEFBWF 0@", "GEFBWL 1000@", "GEFBWK 500@ FZ=-1000");
            var once = HostRun.Entities(HostRun.Run(Section + beam, out _)).Count;
            // Double-clicks the drawn graph at 250,-330, which starts defline again. The unchanged
            // entity count and the single Line carrying DEFLINE_GROUP show that the old result was
            // replaced, not added to.
            var doc = HostRun.Run(Section + beam + "GMPOWEREDIT\n250,-330\n52,-175\n\n\n\n\nNo\nNo\nYes\nYes\n", out string output);
            Assert.Contains("コマンド: defline\n断面性能の結果を選択", output);
            Assert.Equal(once, HostRun.Entities(doc).Count);
            Assert.Single(HostRun.Entities(doc).OfType<Line>(), l => HostRun.XData(l, "DEFLINE_GROUP") != null);
        }
    }
}
