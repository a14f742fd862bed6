/*
 * Checks the glue between the managed API and the native layer: unit conversion in both
 * directions, reading a hand-built result-buffer chain, palette settings kept in an XML section,
 * and mapping a native document object back to its managed document.
 */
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
            // 1234.5 inches is 102 feet (1224) plus 10.5 inches, so the architectural text is
            // 102'-10 1/2" and it parses back to the same number.
            Assert.Equal("102'-10 1/2\"", Converter.DistanceToString(1234.5, DistanceUnitFormat.Architectural, 2));
            Assert.Equal(1234.5, Converter.StringToDistance("102'-10 1/2\""));
            Assert.Equal("30", Converter.AngleToString(Math.PI / 6));
            Assert.Equal(Math.PI / 6, Converter.StringToAngle(Converter.AngleToString(Math.PI / 6)), 12);
            Assert.Equal("N 45d E", Converter.RawAngleToString(Math.PI / 4, AngularUnitFormat.Surveyor, 0));
            Assert.Equal(Math.PI / 4, Converter.StringToRawAngle("N 45d E"), 12);
            Assert.Throws<NordaRia.Runtime.Exception>(() => Converter.StringToDistance("abc"));
        }

        // 32 ビットの resbuf: RTLONG_PTR は 4 バイト、RTINT64 は 8 バイト
        [Fact]
        public void ResbufsReadLongPointersInTheirFourBytes()
        {
            // Two nodes share one 32-byte block and use 32-bit links. The first has its link at 0,
            // its type code at 4 and its value at 8, and it points to the second at 16, whose link
            // is null. The first value must read as 42, not the 7·2³²+42 that an eight-byte read
            // would give.
            byte* rb = (byte*)Module1.odrxAlloc(32u);
            *(int*)rb = (int)(rb + 16);
            *(short*)(rb + 4) = 5030;
            *(int*)(rb + 8) = 42;
            *(int*)(rb + 12) = 7;
            *(int*)(rb + 16) = 0;
            *(short*)(rb + 20) = 5031;
            *(long*)(rb + 24) = 1L << 40;
            var values = Marshaler.GdsResbufToTypedValues((IntPtr)rb);
            Assert.Equal(new object[] { 42L, 1L << 40 }, new[] { values[0].Value, values[1].Value });
        }

        // パレットの設定: IConvertible でない値も書いたとおりに読み戻す
        [Fact]
        public void PaletteSettingsReadBackWhatWasWritten()
        {
            int node;
            var section = new NordaRia.Windows.XmlConfigurationSection((IUnknown*)&node);
            section.WriteProperty("Size", new System.Drawing.Size(300, 200));
            section.WriteProperty("Width", 2.5);
            Assert.Equal(new System.Drawing.Size(300, 200), section.ReadProperty("Size", null));
            Assert.Equal(2.5, section.ReadProperty("Width", null));
        }

        // 文書の COM オブジェクト（スタンドインではネイティブ文書）から文書マネージャの文書へ
        [Fact]
        public void FromAcadDocumentFindsTheOpenDocument()
        {
            Document doc = HostRun.Run("", out _);
            Assert.Same(doc, Document.FromAcadDocument(Module1.NativeDoc((GcApDocument*)doc.UnmanagedObject)));
            // An object that is not a document gives null rather than an exception.
            Assert.Null(Document.FromAcadDocument(new object()));
        }
    }
}
