// Stand-in for the CAD core's natives: COM (BSTR, VARIANT, _bstr_t, interface pointers), MSXML and GDI+.
// The host has no GDI+: its calls answer GdiplusNotInitialized.
using System;
using System.Globalization;

namespace NativeArrays
{
	internal struct GdsMatrix { }
	internal struct PathStringBuffer { }
	internal struct ResultStringBuffer { }
}
namespace Gdiplus
{
	internal struct GpPath { }
	internal struct GpStringFormat { }
	internal struct GraphicsPath { }
	internal struct Point { }
	internal struct PointF { }
	internal struct Size { }
	internal struct SizeF { }
	internal enum Status { Ok = 0 }
	internal struct StringFormat { }
}
internal struct IXMLDOMDocumentPtr { }
internal struct IXMLDOMElementPtr { }
internal struct IXMLDOMNamedNodeMapPtr { }
internal struct IXMLDOMNodeListPtr { }
internal struct IXMLDOMNodePtr { }
namespace MSXML2
{
	internal struct IXMLDOMDocument { }
	internal struct IXMLDOMElement { }
	internal struct IXMLDOMNamedNodeMap { }
	internal struct IXMLDOMNode { }
	internal struct IXMLDOMNodeList { }
}

internal unsafe partial class Module1
{
	private const int S_OK = 0, E_NOINTERFACE = -2147467262, DISP_E_TYPEMISMATCH = -2147352571;
	private const ushort VT_EMPTY = 0, VT_NULL = 1, VT_I2 = 2, VT_I4 = 3, VT_R4 = 4, VT_R8 = 5, VT_BSTR = 8, VT_DISPATCH = 9,
		VT_ERROR = 10, VT_BOOL = 11, VT_UNKNOWN = 13, VT_I1 = 16, VT_UI1 = 17, VT_UI2 = 18, VT_UI4 = 19, VT_I8 = 20, VT_UI8 = 21,
		VT_INT = 22, VT_UINT = 23;

	// BSTR: byte length in the 4 bytes before the characters, two zero bytes after them
	internal static char* SysAllocStringByteLen(sbyte* psz, uint len)
	{
		byte* block = (byte*)NativeHeap.Alloc(len + 6u);
		*(uint*)block = len;
		byte* chars = block + 4;
		if (psz != null)
			Buffer.MemoryCopy(psz, chars, len, len);
		chars[len] = 0;
		chars[len + 1] = 0;
		return (char*)chars;
	}

	internal static char* SysAllocStringByteLen(int psz, uint len)
	{
		return SysAllocStringByteLen((sbyte*)psz, len);
	}

	internal static char* SysAllocString(char* psz)
	{
		if (psz == null)
			return null;
		return SysAllocStringByteLen((sbyte*)psz, (uint)wcslen(psz) * 2u);
	}

	internal static uint SysStringByteLen(char* bstr)
	{
		return bstr == null ? 0u : *(uint*)((byte*)bstr - 4);
	}

	internal static uint SysStringByteLen(uint bstr)
	{
		return SysStringByteLen((char*)bstr);
	}

	internal static uint SysStringLen(int bstr)
	{
		return SysStringByteLen((char*)bstr) / 2u;
	}

	internal static uint SysStringLen(uint bstr)
	{
		return SysStringByteLen((char*)bstr) / 2u;
	}

	internal static void SysFreeString(uint bstr)
	{
		if (bstr != 0u)
			NativeHeap.Free((byte*)bstr - 4);
	}

	// IUnknown methods through the object's vtable
	private static uint ComAddRef(void* unknown)
	{
		return ((delegate* unmanaged[Stdcall]<void*, uint>)(*(void***)unknown)[1])(unknown);
	}

	private static uint ComRelease(void* unknown)
	{
		return ((delegate* unmanaged[Stdcall]<void*, uint>)(*(void***)unknown)[2])(unknown);
	}

	// VARIANT: type @0, value @8 (16 bytes)
	internal static void VariantInit(tagVARIANT* pvarg)
	{
		*(ushort*)pvarg = VT_EMPTY;
	}

	/// <summary>
	/// Unlike the Windows VariantClear, which also destroys the SAFEARRAY of a VT_ARRAY variant,
	/// this stub frees only a BSTR or releases an interface, and any other type is just reset to
	/// VT_EMPTY.
	/// </summary>
	internal static int VariantClear(tagVARIANT* pvarg)
	{
		ushort vt = *(ushort*)pvarg;
		void* value = (void*)*(int*)((byte*)pvarg + 8);
		if (vt == VT_BSTR)
			SysFreeString((uint)value);
		else if ((vt == VT_DISPATCH || vt == VT_UNKNOWN) && value != null)
			ComRelease(value);
		*(ushort*)pvarg = VT_EMPTY;
		return S_OK;
	}

	/// <summary>
	/// Where the Windows VariantCopy copies a VT_ARRAY with SafeArrayCopy, this stub copies just
	/// the 16 bytes, so both variants share one array.
	/// </summary>
	internal static int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc)
	{
		if (pvargDest == pvargSrc)
			return S_OK;
		VariantClear(pvargDest);
		Buffer.MemoryCopy(pvargSrc, pvargDest, 16, 16);
		ushort vt = *(ushort*)pvargSrc;
		int value = *(int*)((byte*)pvargSrc + 8);
		if (vt == VT_BSTR && value != 0)
		{
			char* copy = SysAllocStringByteLen((sbyte*)value, SysStringByteLen((uint)value));
			*(int*)((byte*)pvargDest + 8) = (int)copy;
		}
		else if ((vt == VT_DISPATCH || vt == VT_UNKNOWN) && value != 0)
			ComAddRef((void*)value);
		return S_OK;
	}

	private static object ReadVariant(tagVARIANT* v)
	{
		byte* value = (byte*)v + 8;
		switch (*(ushort*)v)
		{
			case VT_EMPTY: return null;
			case VT_I2: return *(short*)value;
			case VT_I4: case VT_INT: case VT_ERROR: return *(int*)value;
			case VT_R4: return *(float*)value;
			case VT_R8: return *(double*)value;
			case VT_BOOL: return *(short*)value != 0;
			case VT_I1: return *(sbyte*)value;
			case VT_UI1: return *value;
			case VT_UI2: return *(ushort*)value;
			case VT_UI4: case VT_UINT: return *(uint*)value;
			case VT_I8: return *(long*)value;
			case VT_UI8: return *(ulong*)value;
			case VT_BSTR:
				char* bstr = (char*)*(int*)value;
				return bstr == null ? "" : new string(bstr, 0, (int)(SysStringByteLen(bstr) / 2u));
			default: throw new InvalidCastException();
		}
	}

	private static void WriteVariant(tagVARIANT* v, ushort vt, object data)
	{
		byte* value = (byte*)v + 8;
		*(long*)value = 0L;
		IFormatProvider ci = CultureInfo.InvariantCulture;
		switch (vt)
		{
			case VT_EMPTY: case VT_NULL: break;
			case VT_I2: *(short*)value = Convert.ToInt16(data, ci); break;
			case VT_I4: case VT_INT: *(int*)value = Convert.ToInt32(data, ci); break;
			case VT_R4: *(float*)value = Convert.ToSingle(data, ci); break;
			case VT_R8: *(double*)value = Convert.ToDouble(data, ci); break;
			case VT_BOOL: *(short*)value = (short)(Convert.ToBoolean(data, ci) ? -1 : 0); break;
			case VT_I1: *(sbyte*)value = Convert.ToSByte(data, ci); break;
			case VT_UI1: *value = Convert.ToByte(data, ci); break;
			case VT_UI2: *(ushort*)value = Convert.ToUInt16(data, ci); break;
			case VT_UI4: case VT_UINT: *(uint*)value = Convert.ToUInt32(data, ci); break;
			case VT_I8: *(long*)value = Convert.ToInt64(data, ci); break;
			case VT_UI8: *(ulong*)value = Convert.ToUInt64(data, ci); break;
			case VT_BSTR:
				string text = data is bool b ? (b ? "True" : "False") : Convert.ToString(data, ci) ?? "";
				fixed (char* p = text)
					*(int*)value = (int)SysAllocStringByteLen((sbyte*)p, (uint)text.Length * 2u);
				break;
			default: throw new InvalidCastException();
		}
		*(ushort*)v = vt;
	}

	/// <summary>
	/// wFlags is ignored here, though Windows reads flags such as VARIANT_ALPHABOOL from it, and a
	/// value that does not fit the target type gives DISP_E_TYPEMISMATCH here instead of the
	/// DISP_E_OVERFLOW that Windows gives.
	/// </summary>
	internal static int VariantChangeType(tagVARIANT* pvargDest, tagVARIANT* pvarSrc, int wFlags, ushort vt)
	{
		object data;
		try
		{
			data = ReadVariant(pvarSrc);
			if (data == null && vt != VT_EMPTY && vt != VT_BSTR)
				data = 0;
		}
		catch (InvalidCastException)
		{
			return DISP_E_TYPEMISMATCH;
		}
		byte* buffer = stackalloc byte[16];
		tagVARIANT* result = (tagVARIANT*)buffer;
		try
		{
			WriteVariant(result, vt, data ?? "");
		}
		catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
		{
			return DISP_E_TYPEMISMATCH;
		}
		VariantClear(pvargDest);
		Buffer.MemoryCopy(result, pvargDest, 16, 16);
		return S_OK;
	}

	// memcpy_s
	internal static int MemCopy(void* destination, uint destinationSize, void* source, uint count)
	{
		// When count exceeds destinationSize, memcpy_s zero-fills the destination and calls the
		// invalid parameter handler; this stub throws ArgumentOutOfRangeException, leaves the
		// destination untouched, and checks no pointer for null.
		if (count > destinationSize)
			throw new ArgumentOutOfRangeException("count");
		Buffer.MemoryCopy(source, destination, destinationSize, count);
		return 0;
	}

	// _bstr_t::Data_t: BSTR @0, narrow copy @4, references @8
	internal static void DeleteCharArray(uint p)
	{
		delete((void*)p);
	}

	internal static void ReleaseBstrData(uint data)
	{
		int* refs = (int*)(data + 8u);
		if (--*refs == 0)
			DeleteBstrData((_bstr_t.Data_t*)data, 1u);
	}

	internal static int CompareBstr(_bstr_t* left, _bstr_t* right)
	{
		int l = *(int*)left, r = *(int*)right;
		if (l == r)
			return 0;
		if (l == 0)
			return -1;
		if (r == 0)
			return 1;
		return CompareBstrData((_bstr_t.Data_t*)l, (_bstr_t.Data_t*)r);
	}

	// _com_ptr_t<IXMLDOMNode>::operator=(IUnknown*): QueryInterface for IXMLDOMNode
	internal static int QueryNodeInterface(IXMLDOMNodePtr* pointer, IUnknown* p)
	{
		if (p == null)
		{
			*(int*)pointer = 0;
			return E_NOINTERFACE;
		}
		Guid iid = new Guid("2933BF80-7B36-11d2-B20E-00C04F983E60");
		void* node = null;
		int hr = ((delegate* unmanaged[Stdcall]<void*, Guid*, void**, int>)(*(void***)p)[0])(p, &iid, &node);
		*(int*)pointer = hr >= 0 ? (int)node : 0;
		return hr;
	}

	// GDI+ (not available in this host)
	private const int GdiplusNotInitialized = 18, InvalidParameter = 2;

	internal static int GdipCloneStringFormat(Gdiplus.GpStringFormat* format, Gdiplus.GpStringFormat** newFormat)
	{
		if (newFormat != null)
			*newFormat = null;
		return format == null || newFormat == null ? InvalidParameter : GdiplusNotInitialized;
	}

	// no GDI+ session was started (GdiplusStartup is never answered), so there is none to shut down
	internal static void GdiplusShutdown(uint token)
	{
	}
}
