// Stand-in for the CAD core's natives: the core's exported functions that the glue calls (gced*, gcdb*, gcgs*, odut*),
// and the result buffers (resbuf) they use.
using System;
using System.Globalization;
using System.IO;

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

	// inches as a whole number and a reduced fraction of 1/2^prec
	private static string Fraction(double value, int prec)
	{
		int denominator = 1 << Math.Max(0, Math.Min(prec, 8));
		long units = (long)Math.Round(Math.Abs(value) * denominator);
		long whole = units / denominator, numerator = units % denominator;
		string sign = value < 0 && units != 0 ? "-" : "";
		if (numerator == 0)
			return sign + whole.ToString(CultureInfo.InvariantCulture);
		while (numerator % 2 == 0)
		{
			numerator /= 2;
			denominator /= 2;
		}
		return sign + (whole != 0 ? whole.ToString(CultureInfo.InvariantCulture) + " " : "") + numerator + "/" + denominator;
	}

	// real to string in the linear units: 1 scientific, 2 decimal, 3 engineering, 4 architectural, 5 fractional
	internal static string RealToString(double value, int unit, int prec)
	{
		if (unit < 1 || unit > 5)
			unit = VarOrDefault("LUNITS", 2);
		if (prec < 0)
			prec = VarOrDefault("LUPREC", 4);
		switch (unit)
		{
			case 1:
				return value.ToString((prec > 0 ? "0." + new string('0', Math.Min(prec, 15)) : "0") + "E+00", CultureInfo.InvariantCulture);
			case 3:
			case 4:
				double inches = Math.Abs(value);
				long feet = (long)Math.Floor(inches / 12.0);
				double rest = inches - feet * 12.0;
				string restText = unit == 3 ? Fixed(rest, prec) : Fraction(rest, prec);
				if (restText.StartsWith("12", StringComparison.Ordinal) && (restText.Length == 2 || restText[2] == '.' || restText[2] == ' '))
				{
					feet++;
					restText = unit == 3 ? Fixed(0.0, prec) : "0";
				}
				return (value < 0 ? "-" : "") + (feet != 0 ? feet + "'-" : "") + restText + "\"";
			case 5:
				return Fraction(value, prec);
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
				// bearing from north or south towards east or west
				double bearing = 90.0 - degrees;
				if (bearing < 0.0)
					bearing += 360.0;
				string ns = bearing <= 90.0 || bearing >= 270.0 ? "N" : "S";
				double fromNs = ns == "N" ? (bearing <= 90.0 ? bearing : 360.0 - bearing) : Math.Abs(180.0 - bearing);
				string ew = bearing > 0.0 && bearing < 180.0 ? "E" : "W";
				if (fromNs == 90.0)
					return ew;
				if (fromNs == 0.0)
					return ns;
				return ns + " " + Dms(fromNs, prec) + " " + ew;
			default:
				return Fixed(degrees, prec);
		}
	}

	private static string Dms(double degrees, int prec)
	{
		double totalSeconds = Math.Round(degrees * 3600.0, Math.Max(0, prec - 4));
		int d = (int)Math.Floor(totalSeconds / 3600.0);
		int m = (int)Math.Floor((totalSeconds - d * 3600.0) / 60.0);
		double s = totalSeconds - d * 3600.0 - m * 60.0;
		if (prec <= 0)
			return d + "d";
		if (prec <= 2)
			return d + "d" + m + "'";
		return d + "d" + m + "'" + Fixed(s, Math.Max(0, prec - 4)) + "\"";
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
			eoi(p);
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
