// Stand-in for the CAD's colour: by layer, by block, an index of the 255-colour palette (ACI) or a true RGB colour.
using System;

namespace NordaRia.Colors
{
    public sealed partial class Color
    {
        private readonly ColorMethod m_method;
        private readonly short m_index;
        private readonly byte m_red;
        private readonly byte m_green;
        private readonly byte m_blue;

        private Color(ColorMethod method, short index, byte red, byte green, byte blue)
        {
            m_method = method;
            m_index = index;
            m_red = red;
            m_green = green;
            m_blue = blue;
        }

        // Index 0 is ByBlock and 256 is ByLayer whatever the method; 1..255 are palette colours.
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorMethod == ColorMethod.ByLayer || colorIndex == 256)
            {
                return new Color(ColorMethod.ByLayer, 256, 0, 0, 0);
            }
            if (colorMethod == ColorMethod.ByBlock || colorIndex == 0)
            {
                return new Color(ColorMethod.ByBlock, 0, 0, 0, 0);
            }
            if (colorIndex < 0 || colorIndex > 256)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            }
            byte r, g, b;
            AciToRgb(colorIndex, out r, out g, out b);
            return new Color(ColorMethod.ByAci, colorIndex, r, g, b);
        }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            return new Color(ColorMethod.ByColor, NearestAci(red, green, blue), red, green, blue);
        }

        // The palette index; for a true colour the nearest palette colour.
        public short ColorIndex
        {
            get { return m_index; }
        }

        public override string ToString()
        {
            switch (m_method)
            {
                case ColorMethod.ByLayer:
                    return "BYLAYER";
                case ColorMethod.ByBlock:
                    return "BYBLOCK";
                case ColorMethod.ByColor:
                    return string.Format("{0},{1},{2}", m_red, m_green, m_blue);
                default:
                    return m_index.ToString();
            }
        }

        // RGB of a palette index: 1-9 the standard colours, 10-249 24 hues x 5 shades x full/half saturation, 250-255 greys.
        private static void AciToRgb(int index, out byte red, out byte green, out byte blue)
        {
            switch (index)
            {
                case 1: red = 255; green = 0; blue = 0; return;
                case 2: red = 255; green = 255; blue = 0; return;
                case 3: red = 0; green = 255; blue = 0; return;
                case 4: red = 0; green = 255; blue = 255; return;
                case 5: red = 0; green = 0; blue = 255; return;
                case 6: red = 255; green = 0; blue = 255; return;
                case 7: red = 255; green = 255; blue = 255; return;
                case 8: red = 128; green = 128; blue = 128; return;
                case 9: red = 192; green = 192; blue = 192; return;
            }
            if (index >= 250)
            {
                byte[] greys = { 51, 91, 132, 173, 214, 255 };
                red = green = blue = greys[index - 250];
                return;
            }
            double hue = (index / 10 - 1) * 15.0;
            int shade = (index % 10) / 2;
            bool half = index % 2 == 1;
            double[] values = { 1.0, 0.8, 0.6, 0.5, 0.3 };
            double v = values[shade];
            double rf, gf, bf;
            HueToRgb(hue, out rf, out gf, out bf);
            if (half)
            {
                rf = 0.5 + rf / 2.0;
                gf = 0.5 + gf / 2.0;
                bf = 0.5 + bf / 2.0;
            }
            red = (byte)Math.Floor(rf * v * 255.0 + 1e-9);
            green = (byte)Math.Floor(gf * v * 255.0 + 1e-9);
            blue = (byte)Math.Floor(bf * v * 255.0 + 1e-9);
        }

        // Fully saturated colour of a hue (degrees), each channel in 0..1.
        private static void HueToRgb(double hue, out double r, out double g, out double b)
        {
            double h = hue / 60.0;
            int sector = (int)Math.Floor(h) % 6;
            double f = h - Math.Floor(h);
            switch (sector)
            {
                case 0: r = 1; g = f; b = 0; break;
                case 1: r = 1 - f; g = 1; b = 0; break;
                case 2: r = 0; g = 1; b = f; break;
                case 3: r = 0; g = 1 - f; b = 1; break;
                case 4: r = f; g = 0; b = 1; break;
                default: r = 1; g = 0; b = 1 - f; break;
            }
        }

        private static short NearestAci(byte red, byte green, byte blue)
        {
            short best = 7;
            double bestDist = double.MaxValue;
            for (short i = 1; i <= 255; i++)
            {
                byte r, g, b;
                AciToRgb(i, out r, out g, out b);
                double d = (r - red) * (r - red) + (g - green) * (g - green) + (b - blue) * (b - blue);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = i;
                }
            }
            return best;
        }
    }
}
