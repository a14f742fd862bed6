using System;
using NordaRia.ApplicationServices;
using NordaRia.Runtime;
using Xunit;

namespace Tests
{
    public unsafe class GlueTests
    {
        // 現在の単位（LUNITS 2、LUPREC 4、AUNITS 0、AUPREC 0）と建築単位で文字列にして読み戻す
        [Fact]
        public void ConverterRoundTripsThroughTheCadUnits()
        {
            Assert.Equal("1234.5000", Converter.DistanceToString(1234.5));
            Assert.Equal(1234.5, Converter.StringToDistance(Converter.DistanceToString(1234.5)));
            Assert.Equal("102'-10 1/2\"", Converter.DistanceToString(1234.5, DistanceUnitFormat.Architectural, 2));
            Assert.Equal(1234.5, Converter.StringToDistance("102'-10 1/2\""));
            Assert.Equal("30", Converter.AngleToString(Math.PI / 6));
            Assert.Equal(Math.PI / 6, Converter.StringToAngle(Converter.AngleToString(Math.PI / 6)), 12);
            Assert.Equal("N 45d E", Converter.RawAngleToString(Math.PI / 4, AngularUnitFormat.Surveyor, 0));
            Assert.Equal(Math.PI / 4, Converter.StringToRawAngle("N 45d E"), 12);
            Assert.Throws<NordaRia.Runtime.Exception>(() => Converter.StringToDistance("abc"));
        }

        // 文書の COM オブジェクト（スタンドインではネイティブ文書）から文書マネージャの文書へ
        [Fact]
        public void FromAcadDocumentFindsTheOpenDocument()
        {
            Document doc = HostRun.Run("", out _);
            Assert.Same(doc, Document.FromAcadDocument(Module1.NativeDoc((GcApDocument*)doc.UnmanagedObject)));
            Assert.Null(Document.FromAcadDocument(new object()));
        }
    }
}
