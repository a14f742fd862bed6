/*
 * Holds a double together with a display category and renders it as text with that category's
 * rounding rule. The constructor splits the value once into a scientific mantissa and exponent.
 * ToString then uses those parts, or the raw value, depending on the category, handing most cases
 * to the private rounding helpers.
 */
using System;
using System.Globalization;
using Mechcalc.Enum;

namespace Mechcalc.Utility
{
    /// <summary>数値と表示形式</summary>
    public class ValueEx
    {

        /// <summary>文字表示出力最大文字数</summary>
        private const int MaxByte = 12;
        /// <summary>浮動小数点値表示仮数部</summary>
        private readonly double _mantissa;
        /// <summary>浮動小数点値表示指数部</summary>
        private readonly int _exponent;
        /// <summary>内部値 実数値</summary>
        public double Value { get; private set; }

        /// <summary>変数種類</summary>
        public ValueCategory Category { get; private set; }

        /// <summary>実数値を入力</summary>
        /// <param name="realValue"></param>
        /// <param name="category"></param>
        public ValueEx(double realValue, ValueCategory category)
        {
            Value = realValue;
            Category = category;

            // 浮動小数点のValueを取得し仮数部を使って丸め込む
            var str = Value.ToString("E" + MaxByte);
            // Formatting with E12 gives a mantissa with twelve decimals and a signed exponent; for
            // example 1234.5 yields mantissa 1.2345 and exponent 3. A part that fails to parse
            // falls back to 0.
            var eIndex = str.IndexOf("E", StringComparison.CurrentCultureIgnoreCase);

            // 数値で取得できるかチェック
            if (double.TryParse(str.Substring(0, eIndex), out _mantissa) == false)
            {
                _mantissa = 0.0;
            }

            // 数値で取得できるかチェック
            if (int.TryParse(str.Substring(eIndex + 1), out _exponent) == false)
            {
                _exponent = 0;
            }
        }

        /// <summary>文字表示</summary>
        public override string ToString()
        {
            switch (Category)
            {
                case ValueCategory.I: //I4系　5桁表示+単位
                    // Keeps the first six significant digits by truncation. For 1234.56789 the
                    // mantissa is 1.23456789, so intPoint is 123456, point is 0.01 and the result
                    // prints as 1234.56. Exponents of 12 or more, and negative exponents, switch
                    // to scientific notation.
                    var intPoint = Math.Truncate(_mantissa * Math.Pow(10, 5));
                    var point = Math.Pow(10, _exponent - 5);
                    var truncated = intPoint * point;
                    if (_exponent >= MaxByte)
                    {
                        return truncated.ToString("0.00000E+0");
                    }
                    if (_exponent < 0)
                    {
                        return truncated.ToString("0.00000E0");
                    }
                    return truncated.ToString("0.#####");

                case ValueCategory.ScSt:// Sc2系　小数点以下４桁切り上げ表示
                    return DecimalRound(4, RoundType.Up);

                case ValueCategory.Angle:// 角度4系　小数点以下4桁 四捨五入
                    return MathEx.RoundAngle(Value).ToString(CultureInfo.InvariantCulture);// 角度は丸め込んで1/10秒で止める

                case ValueCategory.Area://A9系　有効桁数４桁表示
                    return DecimalRound(4, RoundType.Down);

                case ValueCategory.Center://Xg1系 Yg1系　有効桁数４桁表示＋ 四捨五入
                    return DecimalRound(4, RoundType.Round);

                case ValueCategory.Defline:// -f.1系　有効桁数７桁表示
                    return DecimalRoundDefline(7);

                case ValueCategory.Scale:// 縮尺	小数点以下5桁まで表示+単位
                    return DecimalRoundDefline(5);

                case ValueCategory.SijiFM:// 反力は3桁で四捨五入
                    return DecimalRoundSiji(3, RoundType.Round);

                default://それ以外は符号付き実数有効桁数１5
                    return Value.ToString("R");
            }
        }

        /// <summary>bit分だけずらして 四捨五入 切れ上げ 切れ捨て 小数点以下桁数精度丸め込み</summary>
        /// <param name="roundPoint">小数点以下桁数精度</param>
        /// <param name="roundType">四捨五入 切れ上げ 切れ捨て</param>
        /// <returns></returns>
        private string DecimalRound(int roundPoint, RoundType roundType)
        {
            // pp is the number of decimals kept on the mantissa scale.
            var pp = roundPoint - 1;// 丸めるのでデータ精度より１桁小さく丸め込む

            Func<double, double> func = value =>
            {
                switch (roundType)
                {
                    case RoundType.Round:
                        return Math.Round(value);
                    case RoundType.Up:
                        return Math.Ceiling(value);
                    case RoundType.Down:
                        return Math.Truncate(value);
                }
                return 0.0;
            };

            decimal dvalue;
            // For non-negative exponents the value is rounded to pp decimal places: with
            // roundPoint 4 and Up, 12.34567 becomes 12345.67, then 12346, then 12.346. For
            // negative exponents the mantissa is rounded to pp decimals and rescaled, keeping pp +
            // 1 significant digits: 0.00123456 with Round becomes 1235 times 1E-6 and prints as
            // 1.235E-3.
            if (_exponent >= 0)
            {
                // 指数部にオフセット(01)を加えてexponentが表示桁数分右に来るようにする 
                // 有効桁数精度より１つ少ない桁数分、小数が出るように丸め込む。（四捨五入,切り上, 切り捨て小数点以下４桁精度）
                dvalue = Convert.ToDecimal(func(_mantissa * Math.Pow(10, _exponent + pp)) * Math.Pow(10, -pp));
            }
            else// exponentは０以上のときと同じ桁数(0.1E12) だが表示は-0.1E-12だけど、そのまま表示(0.12342E-12)
            {
                // 指数部を０にする
                dvalue = Convert.ToDecimal(func(_mantissa * Math.Pow(10, pp)) * Math.Pow(10, _exponent - pp));
            }

            // From exponent 12 the value is cut down to a multiple of 1E7 and printed in
            // scientific notation. Below that, once exponent + pp + 1 reaches twelve, G12 is used.
            if (_exponent >= MaxByte)// E表記する　切り捨て
            {
                return (Math.Truncate(dvalue / new decimal(10.0E+6)) * new decimal(10.0E+6)).ToString("0.00000E+0");
            }
            if (_exponent + pp + 1 >= MaxByte)// 有効桁数を超えた数値は99999E(有効桁数)で表示
            {
                // G12は有効桁数 元の値は12桁以上あっても正確じゃないのでこの数値で固定
                return dvalue.ToString("G" + MaxByte);
            }
            if (_exponent < 0)// 0.1234E-012を表示
            {
                var format = "0." + new string('0', pp) + "E0";
                return dvalue.ToString(format);
            }
            return dvalue.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// 計算に使う値の小数点以下桁数を明記して丸め込み
        /// </summary>
        /// <param name="point">小数点以下桁数</param>
        private string DecimalRoundDefline(int point)
        {
            // The count of characters before the decimal point, sign included, decides how many
            // decimals remain so that the text holds about point characters. For 12.345678 with
            // point 7, pIndex is 2, and five decimals give 12.34568.
            var dvalue = Convert.ToDecimal(Value);
            var pIndex = dvalue.ToString(CultureInfo.CurrentCulture).IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
            if (pIndex < 0)
            {
                pIndex = dvalue.ToString(CultureInfo.CurrentCulture).Length; // 少数部が無かったら文字列長
            }

            var zeroCnt = point - pIndex;
            string newString;
            if (zeroCnt == 0)
            {
                newString = dvalue.ToString("#"); // 少数部を消す
            }
            else if (zeroCnt < 0)
            {
                // When the integer part already has more than point characters the decimals are
                // dropped, and from 12 characters up scientific notation is used.
                newString = pIndex < MaxByte ? dvalue.ToString("#") : dvalue.ToString("0.00000E+0"); // 少数部を消す
            }
            else
            {
                var format = "0." + new string('#', zeroCnt);
                newString = dvalue.ToString(format); // 少数部を指定
            }
            int newvalue;
            // A result that parses as integer zero is shown as 0.0; for example 0.00001 with point
            // 5 formats to 0 and becomes 0.0.
            if (int.TryParse(newString, out newvalue) && newvalue == 0)
            {
                newString = "0.0"; // 少数部が消えたら0か-0だと思うので修正
            }
            return newString;
        }
        private string DecimalRoundSiji(int roundPoint, RoundType roundType)
        {
            var pp = roundPoint - 1;
            var format = "F" + pp;
            // Values whose exponent is below -pp print as zero with pp decimals. With roundPoint 3
            // that covers anything under 0.01 in magnitude and gives 0.00 in the current culture.
            if (_exponent < -1 * pp)
            {
                return (0.0).ToString(format);
            }
            var str = DecimalRound(roundPoint, roundType);
            var pIndex = str.IndexOf(".");
            var decCnt = pIndex > 0 ? str.Length - pIndex - 1 : 0;
            // Otherwise the DecimalRound text is padded to at least pp decimals: 5 rounds to the
            // text 5, which has no point, and becomes 5.00.
            if (pIndex < 0 || decCnt < pp)
            {
                // 小数点以下の桁数が足りない場合
                var dcm = Convert.ToDecimal(str);
                return dcm.ToString(format);
            }
            return str;
        }
    }
}
