// Stand-in for the CAD core's natives: the core's exported functions that the glue calls (gced*, gcdb*, gcgs*, odut*),
// and the result buffers (resbuf) they use.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

internal unsafe partial class Module1
{
	private static int VarOrDefault(string name, int value)
	{
		try
		{
			return Convert.ToInt32(gcedGetVar(name), CultureInfo.InvariantCulture);
		}
		catch (NordaRia.Runtime.Exception)
		{
			return value;
		}
	}

	private static double VarOrDefault(string name, double value)
	{
		try
		{
			return Convert.ToDouble(gcedGetVar(name), CultureInfo.InvariantCulture);
		}
		catch (NordaRia.Runtime.Exception)
		{
			return value;
		}
	}

	private static int ReturnString(string text, char* buffer, uint size)
	{
		if (buffer == null || (uint)text.Length >= size)
			return RTERROR;
		CopyToBuffer(text, buffer, size);
		return RTNORM;
	}

	private static string Fixed(double value, int prec)
	{
		return value.ToString("F" + Math.Max(0, Math.Min(prec, 15)), CultureInfo.InvariantCulture);
	}

	// units/denominator as a whole number and a reduced fraction
	private static string Fraction(long units, long denominator, bool alwaysWhole)
	{
		long whole = units / denominator, numerator = units % denominator;
		if (numerator == 0)
			return whole.ToString(CultureInfo.InvariantCulture);
		while (numerator % 2 == 0)
		{
			numerator /= 2;
			denominator /= 2;
		}
		string fraction = numerator + "/" + denominator;
		return whole != 0 || alwaysWhole ? whole + " " + fraction : fraction;
	}

	// real to string in the linear units: 1 scientific, 2 decimal, 3 engineering, 4 architectural, 5 fractional
	internal static string RealToString(double value, int unit, int prec)
	{
		if (unit < 1 || unit > 5)
			unit = VarOrDefault("LUNITS", 2);
		if (prec < 0)
			prec = VarOrDefault("LUPREC", 4);
		prec = Math.Min(prec, 8);
		string sign = value < 0 ? "-" : "";
		long denominator = 1L << prec;
		long units = (long)Math.Round(Math.Abs(value) * denominator, MidpointRounding.AwayFromZero);
		switch (unit)
		{
			case 1:
				return value.ToString((prec > 0 ? "0." + new string('0', prec) : "0") + "E+00", CultureInfo.InvariantCulture);
			case 3:
				// フィートと 10 進のインチ: 1'-3.5000"
				double inches = Math.Round(Math.Abs(value), prec, MidpointRounding.AwayFromZero);
				double feet = Math.Floor(inches / 12.0);
				return sign + Fixed(feet, 0) + "'-" + Fixed(inches - feet * 12.0, prec) + "\"";
			case 4:
				// フィートと分数のインチ: 1'-3 1/2"
				return sign + units / (12 * denominator) + "'-" + Fraction(units % (12 * denominator), denominator, true) + "\"";
			case 5:
				return (units != 0 ? sign : "") + Fraction(units, denominator, false);
			default:
				return Fixed(value, prec);
		}
	}

	internal static int gcdbRToS(double value, int unit, int prec, char* buffer, uint size)
	{
		return ReturnString(RealToString(value, unit, prec), buffer, size);
	}

	// angle (radians) to string: 0 degrees, 1 deg/min/sec, 2 grads, 3 radians, 4 surveyor's units
	internal static string AngleToString(double angle, int unit, int prec)
	{
		if (unit < 0 || unit > 4)
			unit = VarOrDefault("AUNITS", 0);
		if (prec < 0)
			prec = VarOrDefault("AUPREC", 0);
		prec = Math.Min(prec, 8);
		double full = 2.0 * Math.PI;
		angle %= full;
		if (angle < 0.0)
			angle += full;
		double degrees = angle * 180.0 / Math.PI;
		switch (unit)
		{
			case 1:
				return Dms(degrees, prec);
			case 2:
				return Fixed(angle * 200.0 / Math.PI, prec) + "g";
			case 3:
				return Fixed(angle, prec) + "r";
			case 4:
				// bearing from north or south towards east or west: N 45d E
				double rounded = Math.Round(degrees, 8) % 360.0;
				if (rounded % 90.0 == 0.0)
					return "ENWS".Substring((int)(rounded / 90.0), 1);
				string ns = rounded < 180.0 ? "N" : "S";
				string ew = rounded < 90.0 || rounded > 270.0 ? "E" : "W";
				double bearing = rounded < 90.0 ? 90.0 - rounded : rounded < 180.0 ? rounded - 90.0 : rounded < 270.0 ? 270.0 - rounded : rounded - 270.0;
				return ns + " " + Dms(bearing, prec) + " " + ew;
			default:
				double shown = Math.Round(degrees, prec, MidpointRounding.AwayFromZero);
				return Fixed(shown >= 360.0 ? shown - 360.0 : shown, prec);
		}
	}

	// 45d30'15.5": 精度 0 は度、1-2 は分、3-4 は秒、それより上は秒の小数
	private static string Dms(double degrees, int prec)
	{
		int secondDecimals = Math.Max(prec - 4, 0);
		double unit = prec == 0 ? 3600.0 : prec <= 2 ? 60.0 : 1.0 / Math.Pow(10.0, secondDecimals);
		double totalSeconds = Math.Round(degrees * 3600.0 / unit, MidpointRounding.AwayFromZero) * unit;
		long d = (long)Math.Floor(totalSeconds / 3600.0 + 1e-9);
		if (d >= 360)
		{
			d -= 360;
			totalSeconds -= 360.0 * 3600.0;
		}
		totalSeconds -= d * 3600.0;
		long m = (long)Math.Floor(totalSeconds / 60.0 + 1e-9);
		double s = Math.Max(totalSeconds - m * 60.0, 0.0);
		if (prec == 0)
			return d + "d";
		if (prec <= 2)
			return d + "d" + m + "'";
		return d + "d" + m + "'" + Fixed(s, secondDecimals) + "\"";
	}

	internal static int gcdbAngToS(double angle, int unit, int prec, char* buffer, uint size)
	{
		double angbase = VarOrDefault("ANGBASE", 0.0);
		bool clockwise = VarOrDefault("ANGDIR", 0) != 0;
		double shown = clockwise ? angbase - angle : angle - angbase;
		return ReturnString(AngleToString(shown, unit, prec), buffer, size);
	}

	internal static int gcdbRawAngToS(double angle, int unit, int prec, char* buffer, uint size)
	{
		return ReturnString(AngleToString(angle, unit, prec), buffer, size);
	}

	// フィート・インチ: 1'-3 1/2"、2'、3/4
	private static readonly Regex FeetInches = new Regex(
		@"^(?<sign>-)?\s*(?:(?<feet>\d+(?:\.\d*)?|\.\d+)')?\s*-?\s*(?:(?<inch>\d+(?:\.\d*)?|\.\d+)(?=\s|""|/|$))?\s*(?:(?<num>\d+)/(?<den>\d+))?\s*""?$",
		RegexOptions.CultureInvariant);

	private static double Number(Match m, string group)
	{
		return double.Parse(m.Groups[group].Value, CultureInfo.InvariantCulture);
	}

	// 距離の文字列を実数に: 10 進と指数はどの単位でも読み、ほかはフィート・インチと分数
	internal static int gcdbDisToF(char* str, int unit, double* result)
	{
		string text = str == null ? "" : new string(str).Trim();
		if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out *result))
			return RTNORM;
		Match m = FeetInches.Match(text);
		if (text.Length == 0 || !m.Success || (!m.Groups["feet"].Success && !m.Groups["inch"].Success && !m.Groups["num"].Success))
			return RTERROR;
		double value = (m.Groups["feet"].Success ? Number(m, "feet") * 12.0 : 0.0) + (m.Groups["inch"].Success ? Number(m, "inch") : 0.0);
		if (m.Groups["num"].Success)
		{
			if (Number(m, "den") == 0.0)
				return RTERROR;
			value += Number(m, "num") / Number(m, "den");
		}
		*result = m.Groups["sign"].Success ? -value : value;
		return RTNORM;
	}

	private static readonly Regex AngleParts = new Regex(
		@"^(?<deg>\d+(?:\.\d*)?|\.\d+)(?:d(?:(?<min>\d+(?:\.\d*)?)')?(?:(?<sec>\d+(?:\.\d*)?)"")?)?$",
		RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

	// 度または 45d30'15" を度に
	private static bool ParseDegrees(string text, out double degrees)
	{
		if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out degrees))
			return true;
		Match m = AngleParts.Match(text);
		if (!m.Success)
			return false;
		degrees = Number(m, "deg") + (m.Groups["min"].Success ? Number(m, "min") / 60.0 : 0.0) + (m.Groups["sec"].Success ? Number(m, "sec") / 3600.0 : 0.0);
		return true;
	}

	// 角度の文字列をラジアンに: r、g、度分秒、測量単位を読み、記号のない数は unit の単位
	private static bool StringToAngle(string value, int unit, out double result)
	{
		result = 0.0;
		if (unit < 0 || unit > 4)
			unit = VarOrDefault("AUNITS", 0);
		string text = value.Trim().Replace(" ", "");
		string upper = text.ToUpperInvariant();
		if (upper == "N" || upper == "S" || upper == "E" || upper == "W")
		{
			result = upper == "E" ? 0.0 : upper == "N" ? Math.PI / 2.0 : upper == "W" ? Math.PI : 1.5 * Math.PI;
			return true;
		}
		if (upper.Length > 2 && (upper[0] == 'N' || upper[0] == 'S') && (upper[upper.Length - 1] == 'E' || upper[upper.Length - 1] == 'W'))
		{
			// 南北から東西への方位
			if (!ParseDegrees(text.Substring(1, text.Length - 2), out double bearing))
				return false;
			double degrees = upper[0] == 'N' ? (upper[upper.Length - 1] == 'E' ? 90.0 - bearing : 90.0 + bearing)
			                                 : (upper[upper.Length - 1] == 'E' ? 270.0 + bearing : 270.0 - bearing);
			result = degrees * Math.PI / 180.0;
			return true;
		}
		bool negative = text.StartsWith("-", StringComparison.Ordinal);
		if (negative)
			text = text.Substring(1);
		char suffix = text.Length > 0 ? char.ToLowerInvariant(text[text.Length - 1]) : '\0';
		if (suffix == 'r' || suffix == 'g')
		{
			if (!double.TryParse(text.Substring(0, text.Length - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return false;
			result = suffix == 'r' ? result : result * Math.PI / 200.0;
		}
		else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			result = unit == 3 ? result : unit == 2 ? result * Math.PI / 200.0 : result * Math.PI / 180.0;
		else if (ParseDegrees(text, out result))
			result = result * Math.PI / 180.0;
		else
			return false;
		if (negative)
			result = -result;
		return true;
	}

	internal static int gcdbRawAngToF(char* str, int unit, double* result)
	{
		return str != null && StringToAngle(new string(str), unit, out *result) ? RTNORM : RTERROR;
	}

	// ANGBASE と ANGDIR で表示の角度を元の角度に
	internal static int gcdbAngToF(char* str, int unit, double* result)
	{
		int rc = gcdbRawAngToF(str, unit, result);
		if (rc == RTNORM)
			*result = VarOrDefault("ANGDIR", 0) != 0 ? VarOrDefault("ANGBASE", 0.0) - *result : *result + VarOrDefault("ANGBASE", 0.0);
		return rc;
	}

	// looks for a file as given, then in the current folder and the folder of the host program
	internal static int gcedFindFile(char* fileName, char* result, uint size)
	{
		if (fileName == null)
			return RTERROR;
		string name = new string(fileName);
		foreach (string folder in new[] { "", Environment.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory })
		{
			string path;
			try
			{
				path = Path.GetFullPath(folder.Length == 0 ? name : Path.Combine(folder, name));
			}
			catch (ArgumentException)
			{
				return RTERROR;
			}
			if (File.Exists(path))
				return ReturnString(path, result, size);
		}
		return RTERROR;
	}

	// the keyword or arbitrary input of the last get function
	internal static int gcedGetInput(char* buffer, uint size)
	{
		int rc = gcedGetInput(out string keyword);
		if (rc != RTNORM)
			return rc;
		return ReturnString(keyword, buffer, size);
	}

	internal static int gcedGetKword(char* prompt, char* buffer, uint size)
	{
		int rc = gcedGetKword(prompt == null ? "" : new string(prompt), out string keyword);
		if (rc != RTNORM)
			return rc;
		return ReturnString(keyword, buffer, size);
	}

	// the graphics system manager of a viewport: this host draws nothing
	internal static IntPtr gcgsGetGsManager(int viewportNumber)
	{
		return IntPtr.Zero;
	}

	// メインフレーム: 初めて求められたときに作る素のフォーム（画面があるとき）、題は開いている図面の名前
	private static System.Windows.Forms.Form s_frame;

	internal static CWnd* gcedGetGcadFrame()
	{
		if (!s_hasDisplay)
			return null;
		if (s_frame == null)
		{
			s_frame = new System.Windows.Forms.Form();
			s_frame.Show();
		}
		if (s_curDoc != null)
			s_frame.Text = NativeDoc(s_curDoc).Name;
		return CWndFromHandle((HWND__*)s_frame.Handle);
	}

	// switching between the text and the graphics screen: this host has only the command line, nothing to switch
	internal static int gcedTextScr()
	{
		return RTNORM;
	}

	internal static int gcedGraphScr()
	{
		return RTNORM;
	}

	// updates the display: this host draws nothing; its output, the command line, is flushed
	internal static void gcedUpdateDisplay()
	{
		CommandOutput.Flush();
	}

	// odutDelBuffer: frees a string in a 32-bit slot and clears the slot
	internal static void odutDelBuffer(void** buffer)
	{
		void* p = (void*)*(int*)buffer;
		if (p != null)
			OperatorDelete(p);
		*(int*)buffer = 0;
	}

	// odutUpdString: replaces the string in the slot with a copy of the source
	internal static void odutUpdString(char* source, char** destination)
	{
		odutDelBuffer((void**)destination);
		*(int*)destination = (int)DuplicateWideString(source);
	}

	// resbuf (32 bytes): next @0, restype @4, value @8 (string pointer, or binary length @8 and bytes @12, or up to 3 doubles)
	private const int RTSTR = 5005;

	private static bool IsStringType(int type)
	{
		return type == RTSTR || (type >= 0 && type <= 9) || (type >= 100 && type <= 102) || type == 105 || (type >= 300 && type <= 309)
			|| (type >= 410 && type <= 419) || (type >= 430 && type <= 439) || (type >= 470 && type <= 479) || type == 999
			|| (type >= 1000 && type <= 1003) || type == 1005;
	}

	private static bool IsBinaryType(int type)
	{
		return (type >= 310 && type <= 319) || type == 1004;
	}

	internal static resbuf* NewResbuf(short type)
	{
		byte* rb = (byte*)NativeHeap.Alloc(32u);
		*(short*)(rb + 4) = type;
		return (resbuf*)rb;
	}

	internal static void FreeResbufChain(resbuf* head)
	{
		while (head != null)
		{
			byte* rb = (byte*)head;
			resbuf* next = (resbuf*)*(int*)rb;
			int type = *(short*)(rb + 4);
			if (IsStringType(type))
				odutDelBuffer((void**)(rb + 8));
			else if (IsBinaryType(type))
				odutDelBuffer((void**)(rb + 12));
			NativeHeap.Free(rb);
			head = next;
		}
	}

	// odutDupList: copies a result buffer list with its strings and binary chunks
	internal static int odutDupList(resbuf* source, resbuf** destination)
	{
		resbuf* head = null;
		byte* last = null;
		for (byte* rb = (byte*)source; rb != null; rb = (byte*)*(int*)rb)
		{
			short type = *(short*)(rb + 4);
			byte* copy = (byte*)NewResbuf(type);
			Buffer.MemoryCopy(rb + 8, copy + 8, 24, 24);
			if (IsStringType(type))
				*(int*)(copy + 8) = (int)DuplicateWideString((char*)*(int*)(rb + 8));
			else if (IsBinaryType(type))
			{
				short length = *(short*)(rb + 8);
				byte* bytes = (byte*)NativeHeap.Alloc((uint)Math.Max((int)length, 1));
				Buffer.MemoryCopy((byte*)*(int*)(rb + 12), bytes, length, length);
				*(int*)(copy + 12) = (int)bytes;
			}
			if (last == null)
				head = (resbuf*)copy;
			else
				*(int*)last = (int)copy;
			last = copy;
		}
		*(int*)destination = (int)head;
		return RTNORM;
	}
}
