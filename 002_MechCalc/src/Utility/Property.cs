/*
 * Resolves drawing attributes for one kind of element from the calculation INI and applies them to
 * CAD entities. The constructor maps the kind to a settings slot and reads layer, colour, linetype
 * and line weight once. SetProperty then copies those stored values onto each entity it is given.
 */
using NordaRia.Colors;
using NordaRia.DatabaseServices;
using System;
using Mechcalc.Enum;
using Mechcalc.Utility;


namespace Mechcalc.Utility
{
    internal class Property
    {
        public string Layer { get; private set; }
        public Color Color { get; private set; }
        public string LType { get; private set; }
        public LineWeight LWeight { get; private set; }

        public Property(PropertyType type)
        {
            CalcIni wkIni = new CalcIni();

            int iType;
            // Several kinds share one slot, so Circle and Arrow2 both read slot 1, and changing
            // that slot's settings changes every kind mapped to it. Kinds not listed here throw.
            switch (type)
            {
                case PropertyType.Polyline1:
                case PropertyType.Circle:
                case PropertyType.Arrow1:
                case PropertyType.Arrow2:
                    iType = 1;
                    break;
                case PropertyType.ArrowF:
                    iType = 2;
                    break;
                case PropertyType.ArrowS:
                case PropertyType.Polyline2:
                case PropertyType.Donut:
                    iType = 3;
                    break;
                case PropertyType.Region:
                    iType = 4;
                    break;
                case PropertyType.Siji:
                    iType = 5;
                    break;
                case PropertyType.Table:
                    iType = 6;
                    break;
                case PropertyType.Hari:
                    iType = 7;
                    break;
                case PropertyType.PolylineText:
                    iType = 8;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            this.Layer = wkIni.GetLayer(iType);

            var str = wkIni.GetColor(iType);
            // The second character of the colour text is the mode code and the first character is
            // skipped. Text shorter than two characters makes Substring throw.
            var wkColor = str.Substring(1, 1);
            switch (wkColor)
            {
                case "0":
                    this.Color = Color.FromColorIndex(ColorMethod.ByColor, 256);
                    break;
                case "1":
                    this.Color = Color.FromColorIndex(ColorMethod.ByColor, 0);
                    break;
                case "2":
                    // Mode 2 reads hex digits after the code: with FF8000 following it, red is
                    // 255, green 128, and blue takes everything from position six, giving 0.
                    byte r = Convert.ToByte(str.Substring(2, 2), 16);
                    byte g = Convert.ToByte(str.Substring(4, 2), 16);
                    byte b = Convert.ToByte(str.Substring(6), 16);
                    this.Color = Color.FromRgb(r, g, b);
                    break;
                case "3":
                    // Mode 3 parses the rest of the text as a hex colour index, so 0A gives index
                    // 10.
                    short winCADIndex = Convert.ToInt16(str.Substring(2), 16);
                    this.Color = Color.FromColorIndex(ColorMethod.ByColor, winCADIndex);
                    break;
                default:
                    // Unknown mode codes fall back to index 256, the same as mode 0.
                    this.Color = Color.FromColorIndex(ColorMethod.ByColor, 256);
                    break;
            }

            this.LType = wkIni.GetLType(iType);
            // Line weight text that matches no LineWeight name or numeric value falls back to
            // ByLayer instead of throwing.
            this.LWeight = System.Enum.TryParse(wkIni.GetLWeight(iType), out LineWeight value) ? value : LineWeight.ByLayer;
        }

        public void SetProperty<T>(T entity) where T : Entity
        {
            entity.Layer = this.Layer;
            entity.Color = this.Color;
            entity.Linetype = this.LType;
            entity.LineWeight = this.LWeight;
        }
    }
}
