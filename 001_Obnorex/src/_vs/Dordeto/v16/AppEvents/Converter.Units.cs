using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
namespace NordaRia.Runtime
{
    // Conversions between values and the CAD's unit strings (as rtos/distof/angtos/angtof do).
    // The stand-in host keeps the default unit settings: LUNITS 2 (Decimal), LUPREC 4,
    // AUNITS 0 (Degrees), AUPREC 0, ANGBASE 0, ANGDIR 0 (counter-clockwise); "Current" and
    // precision -1 mean these. Angles are in radians.
    public sealed partial class Converter
    {
        private const DistanceUnitFormat CurrentDistanceFormat = DistanceUnitFormat.Decimal;
        private const int CurrentDistancePrecision = 4;
        private const AngularUnitFormat CurrentAngularFormat = AngularUnitFormat.Degrees;
        private const int CurrentAngularPrecision = 0;
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static string DistanceToString(double value, DistanceUnitFormat format, int precision)
        {
            if (format == DistanceUnitFormat.Current)
                format = CurrentDistanceFormat;
            if (precision < 0)
                precision = CurrentDistancePrecision;
            precision = Math.Min(precision, 8);
            switch (format)
            {
                case DistanceUnitFormat.Scientific:
                    return value.ToString((precision > 0 ? "0." + new string('0', precision) : "0") + "E+00", Invariant);
                case DistanceUnitFormat.Decimal:
                    return value.ToString("F" + precision, Invariant);
                case DistanceUnitFormat.Engineering:
                {
                    // feet and decimal inches: 1'-3.5000"
                    double inches = Math.Round(Math.Abs(value), precision, MidpointRounding.AwayFromZero);
                    double feet = Math.Floor(inches / 12.0);
                    inches -= feet * 12.0;
                    return (value < 0 ? "-" : "") + feet.ToString("0", Invariant) + "'-" + inches.ToString("F" + precision, Invariant) + "\"";
                }
                case DistanceUnitFormat.Architectural:
                {
                    // feet and fractional inches: 1'-3 1/2"
                    long denominator = 1L << precision;
                    long units = (long)Math.Round(Math.Abs(value) * denominator, MidpointRounding.AwayFromZero);
                    long feet = units / (12 * denominator);
                    units -= feet * 12 * denominator;
                    return (value < 0 ? "-" : "") + feet.ToString(Invariant) + "'-" + Fraction(units, denominator, true) + "\"";
                }
                case DistanceUnitFormat.Fractional:
                {
                    long denominator = 1L << precision;
                    long units = (long)Math.Round(Math.Abs(value) * denominator, MidpointRounding.AwayFromZero);
                    return (value < 0 && units != 0 ? "-" : "") + Fraction(units, denominator, false);
                }
                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        // units/denominator as "whole num/den" with the fraction reduced.
        private static string Fraction(long units, long denominator, bool alwaysWhole)
        {
            long whole = units / denominator;
            long numerator = units % denominator;
            if (numerator == 0)
                return whole.ToString(Invariant);
            long den = denominator;
            while (numerator % 2 == 0)
            {
                numerator /= 2;
                den /= 2;
            }
            string fraction = numerator.ToString(Invariant) + "/" + den.ToString(Invariant);
            return whole != 0 || alwaysWhole ? whole.ToString(Invariant) + " " + fraction : fraction;
        }

        private static readonly Regex FeetInches = new Regex(
            @"^(?<sign>-)?\s*(?:(?<feet>\d+(?:\.\d*)?|\.\d+)')?\s*-?\s*(?:(?<inch>\d+(?:\.\d*)?|\.\d+)(?=\s|""|/|$))?\s*(?:(?<num>\d+)/(?<den>\d+))?\s*""?$",
            RegexOptions.CultureInvariant);

        public static double StringToDistance(string value, DistanceUnitFormat format)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            string text = value.Trim();
            double result;
            // decimal and scientific input are read in every format
            if (double.TryParse(text, NumberStyles.Float, Invariant, out result))
                return result;
            Match m = FeetInches.Match(text);
            if (text.Length == 0 || !m.Success || (!m.Groups["feet"].Success && !m.Groups["inch"].Success && !m.Groups["num"].Success))
                throw new FormatException("Invalid distance: " + value);
            result = 0.0;
            if (m.Groups["feet"].Success)
                result += double.Parse(m.Groups["feet"].Value, Invariant) * 12.0;
            if (m.Groups["inch"].Success)
                result += double.Parse(m.Groups["inch"].Value, Invariant);
            if (m.Groups["num"].Success)
            {
                double den = double.Parse(m.Groups["den"].Value, Invariant);
                if (den == 0.0)
                    throw new FormatException("Invalid distance: " + value);
                result += double.Parse(m.Groups["num"].Value, Invariant) / den;
            }
            return m.Groups["sign"].Success ? -result : result;
        }

        public static string AngleToString(double value, AngularUnitFormat format, int precision)
        {
            // ANGBASE 0 and ANGDIR 0: the angle as shown equals the raw angle
            return RawAngleToString(value, format, precision);
        }

        public static double StringToAngle(string value, AngularUnitFormat format)
        {
            return StringToRawAngle(value, format);
        }

        public static string RawAngleToString(double value, AngularUnitFormat format, int precision)
        {
            if (format == AngularUnitFormat.Current)
                format = CurrentAngularFormat;
            if (precision < 0)
                precision = CurrentAngularPrecision;
            precision = Math.Min(precision, 8);
            double angle = value % (2.0 * Math.PI);
            if (angle < 0.0)
                angle += 2.0 * Math.PI;
            double degrees = angle * 180.0 / Math.PI;
            switch (format)
            {
                case AngularUnitFormat.Degrees:
                {
                    double rounded = Math.Round(degrees, precision, MidpointRounding.AwayFromZero);
                    return (rounded >= 360.0 ? rounded - 360.0 : rounded).ToString("F" + precision, Invariant);
                }
                case AngularUnitFormat.DegreesMinutesSeconds:
                    return DegreesMinutesSeconds(degrees, precision);
                case AngularUnitFormat.Grads:
                    return (angle * 200.0 / Math.PI).ToString("F" + precision, Invariant) + "g";
                case AngularUnitFormat.Radians:
                    return angle.ToString("F" + precision, Invariant) + "r";
                case AngularUnitFormat.Surveyor:
                {
                    // bearing from north or south towards east or west: N 45d E
                    double rounded = Math.Round(degrees, 8) % 360.0;
                    if (rounded == 0.0)
                        return "E";
                    if (rounded == 90.0)
                        return "N";
                    if (rounded == 180.0)
                        return "W";
                    if (rounded == 270.0)
                        return "S";
                    string ns = rounded < 180.0 ? "N" : "S";
                    string ew = rounded < 90.0 || rounded > 270.0 ? "E" : "W";
                    double bearing = rounded < 90.0 ? 90.0 - rounded : rounded < 180.0 ? rounded - 90.0 : rounded < 270.0 ? 270.0 - rounded : rounded - 270.0;
                    return ns + " " + DegreesMinutesSeconds(bearing, precision) + " " + ew;
                }
                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        // 45d30'15.5" with the precision: 0 degrees, 1-2 minutes, 3-4 seconds, more: decimals of seconds.
        private static string DegreesMinutesSeconds(double degrees, int precision)
        {
            int secondDecimals = Math.Max(precision - 4, 0);
            double scale = Math.Pow(10.0, secondDecimals);
            double unit = precision == 0 ? 3600.0 : precision <= 2 ? 60.0 : 1.0 / scale;
            double totalSeconds = Math.Round(degrees * 3600.0 / unit, MidpointRounding.AwayFromZero) * unit;
            long d = (long)Math.Floor(totalSeconds / 3600.0 + 1e-9);
            if (d >= 360)
            {
                d -= 360;
                totalSeconds -= 360.0 * 3600.0;
            }
            totalSeconds -= d * 3600.0;
            long mi = (long)Math.Floor(totalSeconds / 60.0 + 1e-9);
            double s = Math.Max(totalSeconds - mi * 60.0, 0.0);
            StringBuilder sb = new StringBuilder();
            sb.Append(d.ToString(Invariant)).Append('d');
            if (precision >= 1)
                sb.Append(mi.ToString(Invariant)).Append('\'');
            if (precision >= 3)
                sb.Append(s.ToString("F" + secondDecimals, Invariant)).Append('"');
            return sb.ToString();
        }

        private static readonly Regex AngleParts = new Regex(
            @"^(?<deg>\d+(?:\.\d*)?|\.\d+)(?:d(?:(?<min>\d+(?:\.\d*)?)')?(?:(?<sec>\d+(?:\.\d*)?)"")?)?$",
            RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

        public static double StringToRawAngle(string value, AngularUnitFormat format)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (format == AngularUnitFormat.Current)
                format = CurrentAngularFormat;
            string text = value.Trim().Replace(" ", "");
            double result;
            string upper = text.ToUpperInvariant();
            if (upper == "N" || upper == "S" || upper == "E" || upper == "W")
                return upper == "E" ? 0.0 : upper == "N" ? Math.PI / 2.0 : upper == "W" ? Math.PI : 1.5 * Math.PI;
            if (upper.Length > 2 && (upper[0] == 'N' || upper[0] == 'S') && (upper[upper.Length - 1] == 'E' || upper[upper.Length - 1] == 'W'))
            {
                // surveyor's bearing
                double bearing = ParseDegrees(text.Substring(1, text.Length - 2), value);
                double degrees = upper[0] == 'N' ? (upper[upper.Length - 1] == 'E' ? 90.0 - bearing : 90.0 + bearing)
                                                 : (upper[upper.Length - 1] == 'E' ? 270.0 + bearing : 270.0 - bearing);
                return degrees * Math.PI / 180.0;
            }
            bool negative = text.StartsWith("-", StringComparison.Ordinal);
            if (negative)
                text = text.Substring(1);
            char suffix = text.Length > 0 ? char.ToLowerInvariant(text[text.Length - 1]) : '\0';
            if (suffix == 'r' || suffix == 'g')
            {
                if (!double.TryParse(text.Substring(0, text.Length - 1), NumberStyles.Float, Invariant, out result))
                    throw new FormatException("Invalid angle: " + value);
                result = suffix == 'r' ? result : result * Math.PI / 200.0;
            }
            else if (double.TryParse(text, NumberStyles.Float, Invariant, out result))
            {
                // a plain number is in the unit of the format
                result = format == AngularUnitFormat.Radians ? result
                       : format == AngularUnitFormat.Grads ? result * Math.PI / 200.0
                       : result * Math.PI / 180.0;
            }
            else
            {
                result = ParseDegrees(text, value) * Math.PI / 180.0;
            }
            return negative ? -result : result;
        }

        private static double ParseDegrees(string text, string value)
        {
            double degrees;
            if (double.TryParse(text, NumberStyles.Float, Invariant, out degrees))
                return degrees;
            Match m = AngleParts.Match(text);
            if (!m.Success)
                throw new FormatException("Invalid angle: " + value);
            degrees = double.Parse(m.Groups["deg"].Value, Invariant);
            if (m.Groups["min"].Success)
                degrees += double.Parse(m.Groups["min"].Value, Invariant) / 60.0;
            if (m.Groups["sec"].Success)
                degrees += double.Parse(m.Groups["sec"].Value, Invariant) / 3600.0;
            return degrees;
        }
    }
}
