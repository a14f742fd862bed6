// Stand-in for the CAD core's natives: ATL (CString, the string manager, CImage statics, critical sections) and the COM string/variant classes.
internal struct _bstr_t
{
	internal struct Data_t { }
}
internal struct _GUID { }
internal struct _variant_t { }
namespace ATL
{
	internal struct ATLImplementationDetails
	{
		internal struct CAtlStringMgrStaticInitializer { }
		internal struct CImageStaticInitializer { }
	}
	internal struct CAtlBaseModule { }
	internal struct CAtlReleaseManagedClassFactories { }
	internal struct CAtlStringMgr { }
	internal struct CAtlTransactionManager { }
	internal struct CComBSTR { }
	internal struct CComCriticalSection { }
	internal struct CComVariant { }
	internal struct CFileTimeSpan { }
	internal struct CHandle { }
	internal struct CImage
	{
		internal struct CDCCache { }
		internal struct CInitGDIPlus { }
	}
	internal struct CNilStringData { }
	internal struct CRegKey { }
	internal struct CWin32Heap { }
	internal struct CharSimpleArray { }
	internal struct IAtlStringMgr { }
	internal struct TraceAllocationCategory { }
	internal struct TraceCacheCategory { }
	internal struct TraceComCategory { }
	internal struct TraceControlsCategory { }
	internal struct TraceDBClientCategory { }
	internal struct TraceDBProviderCategory { }
	internal struct TraceExceptionCategory { }
	internal struct TraceGeneralCategory { }
	internal struct TraceHostingCategory { }
	internal struct TraceISAPICategory { }
	internal struct TraceMapCategory { }
	internal struct TraceNotImplCategory { }
	internal struct TraceQICategory { }
	internal struct TraceRefcountCategory { }
	internal struct TraceRegistrarCategory { }
	internal struct TraceSecurityCategory { }
	internal struct TraceSnapinCategory { }
	internal struct TraceStencilCategory { }
	internal struct TraceStringCategory { }
	internal struct TraceSyncCategory { }
	internal struct TraceTimeCategory { }
	internal struct TraceUtilCategory { }
	internal struct TraceWindowingCategory { }
	internal struct _ATL_WIN_MODULE70 { }
	internal struct CStringW { }
	internal struct CSimpleStringT { }
}
internal struct IUnknown { }
internal struct tagVARIANT { }

internal unsafe partial class Module1
{
	// CString (ATL.CStringW): the slot holds the characters; the CStringData header is the 16 bytes before them:
	// string manager @-16, length @-12, allocated length @-8, references @-4 (negative = locked).
	private static ATL.CAtlStringMgr* s_atlStringMgr;
	private static ATL.CNilStringData* s_nilStringData;

	// initialises the module's static string manager and its nil (empty) string data
	internal static void InitAtlStringMgrStatic()
	{
		if (s_atlStringMgr != null)
			return;
		s_atlStringMgr = (ATL.CAtlStringMgr*)NativeHeap.Alloc(8u);
		ATL.CNilStringData* nil = InitNilStringData((ATL.CNilStringData*)NativeHeap.Alloc(20u));
		NilStringDataSetManager(nil, AtlStringMgrAsInterface(s_atlStringMgr));
		s_nilStringData = nil;
	}

	// destroys the static CAtlReleaseManagedClassFactories at exit: no class factories were registered
	internal static void DestructReleaseManagedClassFactories()
	{
	}

	internal static char* EmptyCStringChars()
	{
		InitAtlStringMgrStatic();
		return (char*)((byte*)s_nilStringData + 16);
	}

	internal static char* NewCStringChars(char* text, int length)
	{
		InitAtlStringMgrStatic();
		byte* block = (byte*)NativeHeap.Alloc((uint)(16 + (length + 1) * 2));
		*(int*)block = (int)s_atlStringMgr;
		*(int*)(block + 4) = length;
		*(int*)(block + 8) = length;
		*(int*)(block + 12) = 1;
		char* chars = (char*)(block + 16);
		for (int i = 0; i < length; i++)
			chars[i] = text[i];
		chars[length] = '\0';
		return chars;
	}

	private static char* CStringChars(ATL.CStringW* str)
	{
		char* chars = (char*)*(int*)str;
		return chars == null ? EmptyCStringChars() : chars;
	}

	private static void ReleaseCStringChars(char* chars)
	{
		if (chars == null || chars == EmptyCStringChars())
			return;
		int* header = (int*)((byte*)chars - 16);
		if (header[3] < 0 || --header[3] == 0)
			NativeHeap.Free(header);
	}

	// CString::operator=(const CString&): shares the data unless it is locked
	internal static void CStringAssign(ATL.CStringW* destination, ATL.CStringW* source)
	{
		char* from = CStringChars(source);
		char* old = (char*)*(int*)destination;
		if (from == old)
			return;
		char* shared;
		if (from == EmptyCStringChars())
			shared = from;
		else
		{
			int* header = (int*)((byte*)from - 16);
			if (header[3] < 0)
				shared = NewCStringChars(from, header[1]);
			else
			{
				header[3]++;
				shared = from;
			}
		}
		*(int*)destination = (int)shared;
		ReleaseCStringChars(old);
	}

	// CString destructor
	internal static void DestructCString(ATL.CStringW* str)
	{
		ReleaseCStringChars((char*)*(int*)str);
		*(int*)str = (int)EmptyCStringChars();
	}

	/// <summary>
	/// ATL's CString::Empty keeps a locked buffer and only sets its length to zero. This stub
	/// releases the buffer, which frees it when it is locked, and points the slot at the nil
	/// string.
	/// </summary>
	internal static void CStringEmpty(ATL.CStringW* str)
	{
		DestructCString(str);
	}

	// CSimpleStringT::GetString
	internal static char* CSimpleStringGetString(ATL.CSimpleStringT* str)
	{
		return CStringChars((ATL.CStringW*)str);
	}

	// CComCriticalSection::Init
	internal static int CComCriticalSectionInit(ATL.CComCriticalSection* section)
	{
		return InitCriticalSection(section);
	}

	// CImage's static GDI+ initializer and DC cache
	private static ATL.CImage.CInitGDIPlus* s_initGdiPlus;
	private static ATL.CImage.CDCCache* s_dcCache;

	internal static void InitGdiPlusStatic()
	{
		if (s_initGdiPlus == null)
			s_initGdiPlus = InitGdiPlus((ATL.CImage.CInitGDIPlus*)NativeHeap.Alloc(36u));
	}

	internal static void InitDCCacheStatic()
	{
		if (s_dcCache == null)
			s_dcCache = InitDCCache((ATL.CImage.CDCCache*)NativeHeap.Alloc(16u));
	}
}
