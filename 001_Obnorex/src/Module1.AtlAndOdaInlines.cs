internal partial class Module1
{
	/// <summary>
	/// Reads the heap handle stored at offset 4 of the CWin32Heap and frees p with flags 0. A null
	/// p is skipped, so HeapFree is never called with a null block.
	/// </summary>
	internal static unsafe void Win32HeapFree(ATL.CWin32Heap* a, void* p)
	{
		if (p != null)
			HeapFree(*(int*)((nint)a + 4), 0U, p);
	}

	/// <summary>
	/// Uses the same heap handle at offset 4 with flags 0. Unlike Win32HeapFree, there is no null
	/// check on p here.
	/// </summary>
	internal static unsafe uint Win32HeapGetSize(ATL.CWin32Heap* a, void* p) => HeapSize(*(int*)((nint)a + 4), 0U, p);

	/// <summary>
	/// Copies the source BSTR into a's first 32-bit slot through ComBstrCopy. The throw with
	/// -2147024882 happens only when the source held a string but the copy came back null. A null
	/// source gives a null copy with no error.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CComBSTR* InitComBstr(ATL.CComBSTR* a, ATL.CComBSTR* src)
	{
		char* pointer = ComBstrCopy(src);
		*(int*)a = (int)pointer;
		if (*(int*)src != 0 && (nint)pointer == 0)
			AtlThrow(-2147024882);
		return a;
	}

	internal static unsafe char* ComBstrCopy(ATL.CComBSTR* a)
	{
		// The BSTR pointer is held as a 32-bit integer in the first slot of the CComBSTR.
		uint bstr = (uint)*(int*)a;
		// A null source yields null, so nothing is allocated.
		if (bstr == 0U)
			return (char*)0;
		// The copy is made by byte length (SysStringByteLen) rather than by character count, so
		// every byte of the source is duplicated, including any embedded zero characters.
		return bstr == 0U ? SysAllocStringByteLen(0, 0U) : SysAllocStringByteLen(*(int*)a, SysStringByteLen(bstr));
	}

	/// <summary>
	/// True only when the stored pointer is zero. An allocated empty string still counts as not
	/// null.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ComBstrIsNull(ATL.CComBSTR* a) => *(int*)a == 0;

	/// <summary>
	/// The type tag at offset 0 is cleared first so VariantCopy treats the uninitialised
	/// destination as empty instead of trying to release whatever it held. On failure the tag is
	/// set to 10 and the failing code is stored at offset 8 before AtlThrow. The destination
	/// therefore never keeps partial data.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CComVariant* InitComVariant(ATL.CComVariant* a, ATL.CComVariant* varSrc)
	{
		*(short*)a = (short)0;
		int num = VariantCopy((tagVARIANT*)a, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			*(short*)a = (short)10;
			*(int*)((nint)a + 8) = num;
			AtlThrow(num);
		}
		return a;
	}

	/// <summary>
	/// Returns the VariantCopy result to the caller without throwing and without rewriting a on
	/// failure.
	/// </summary>
	internal static unsafe int ComVariantCopy(ATL.CComVariant* a, tagVARIANT* pSrc) => VariantCopy((tagVARIANT*)a, pSrc);

	/// <summary>
	/// Uses the same failure handling as InitComVariant but does not clear the tag first, so a must
	/// already hold a valid variant.
	/// </summary>
	internal static unsafe void ComVariantInternalCopy(ATL.CComVariant* a, tagVARIANT* pSrc)
	{
		int num = VariantCopy((tagVARIANT*)a, pSrc);
		if (num >= 0)
			return;
		*(short*)a = (short)10;
		*(int*)((nint)a + 8) = num;
		AtlThrow(num);
	}

	/// <summary>
	/// Sets the manager slot at offset 0 and the ints at 4 and 8 to zero, and the int at 12 to 2.
	/// Both shorts at 16 and 18 are zeroed, so the character data begins with a terminator.
	/// </summary>
	internal static unsafe ATL.CNilStringData* InitNilStringData(ATL.CNilStringData* a)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 12) = 2;
		*(int*)((nint)a + 4) = 0;
		*(int*)((nint)a + 8) = 0;
		*(short*)((nint)a + 16) = (short)0;
		*(short*)((nint)a + 18) = (short)0;
		return a;
	}

	/// <summary>
	/// Overwrites the zero manager slot that InitNilStringData left at offset 0.
	/// </summary>
	internal static unsafe void NilStringDataSetManager(ATL.CNilStringData* a, ATL.IAtlStringMgr* pMgr) => *(int*)a = (int)pMgr;

	/// <summary>
	/// Copies the whole span as one 64-bit value.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CFileTimeSpan* InitFileTimeSpan(ATL.CFileTimeSpan* a, ATL.CFileTimeSpan* span)
	{
		*(long*)a = *(long*)span;
		return a;
	}

	/// <summary>
	/// Does no work and always returns 0.
	/// </summary>
	internal static int _AfxInitManaged() => 0;

	/// <summary>
	/// Only the string member at offset 20 is set to empty. arSrc is not read, so no state is
	/// carried over from the source archive.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe CArchive* InitArchive(CArchive* a, CArchive* arSrc)
	{
		CStringEmpty((ATL.CStringW*)((nint)a + 20));
		return a;
	}

	/// <summary>
	/// Returns a untouched; nothing is copied from dcSrc.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe CDumpContext* InitDumpContext(CDumpContext* a, CDumpContext* dcSrc) => a;

	/// <summary>
	/// Moves rather than copies: the handle is read from h first, then h is zeroed, so only a
	/// refers to it afterwards. Zeroing before the read would lose the handle.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CHandle* InitAtlHandle(ATL.CHandle* a, ATL.CHandle* h)
	{
		void* voidPointer = *(void**)h;
		*(int*)h = 0;
		*(int*)a = (int)voidPointer;
		return a;
	}

	/// <summary>
	/// Overwrites the slot without closing any handle it already held.
	/// </summary>
	internal static unsafe void AtlHandleAttach(ATL.CHandle* a, void* h) => *(int*)a = (int)h;

	/// <summary>
	/// Returns the stored handle and zeroes the slot, so the caller now owns the handle.
	/// </summary>
	internal static unsafe void* AtlHandleDetach(ATL.CHandle* a)
	{
		int num = *(int*)a;
		*(int*)a = 0;
		return (void*)num;
	}

	/// <summary>
	/// Returns a unchanged; no fields are written.
	/// </summary>
	internal static unsafe ATL.CAtlReleaseManagedClassFactories* InitReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* a) => a;

	/// <summary>
	/// Registers DestructReleaseManagedClassFactories with _atexit_m so it runs at process exit.
	/// </summary>
	internal static unsafe void RegisterReleaseClassFactoriesAtExit() => _atexit_m((delegate* <void>)&DestructReleaseManagedClassFactories);

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CRegKey* InitRegKey(ATL.CRegKey* a, ATL.CRegKey* key)
	{
		// All three fields (handle at 0, access flags at 4, transaction manager at 8) are read
		// before any is cleared. The source is then zeroed and the values written into a, so
		// ownership of the key moves to a.
		uint samWow64 = (uint)*(int*)((nint)key + 4);
		ATL.CAtlTransactionManager* transactionManager = (ATL.CAtlTransactionManager*)*(int*)((nint)key + 8);
		HKEY__* keyHandle = *(HKEY__**)key;
		*(int*)key = 0;
		*(int*)((nint)key + 4) = 0;
		*(int*)((nint)key + 8) = 0;
		*(int*)a = (int)keyHandle;
		*(int*)((nint)a + 4) = (int)samWow64;
		*(int*)((nint)a + 8) = (int)transactionManager;
		return a;
	}

	/// <summary>
	/// Clears the flags and transaction manager along with the handle, but returns only the handle,
	/// which the caller now owns.
	/// </summary>
	internal static unsafe HKEY__* RegKeyDetach(ATL.CRegKey* a)
	{
		HKEY__* hkeyPtr = (HKEY__*)*(int*)a;
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		*(int*)((nint)a + 8) = 0;
		return hkeyPtr;
	}

	/// <summary>
	/// Resets the flags at 4 and the transaction manager at 8 to zero. Any key previously held is
	/// overwritten without being closed.
	/// </summary>
	internal static unsafe void RegKeyAttach(ATL.CRegKey* a, HKEY__* hKey)
	{
		*(int*)a = (int)hKey;
		*(int*)((nint)a + 4) = 0;
		*(int*)((nint)a + 8) = 0;
	}

	/// <summary>
	/// A null pointer, or a first int other than 44, returns -2147024809 without writing anything.
	/// Otherwise the int at offset 28 is zeroed and the critical section at offset 4 is
	/// initialised, and its result is returned.
	/// </summary>
	internal static unsafe int AtlWinModuleInit(ATL._ATL_WIN_MODULE70* pWinModule)
	{
		if (pWinModule == null)
			return -2147024809;
		if (*(int*)pWinModule != 44)
			return -2147024809;
		*(int*)((nint)pWinModule + 28) = 0;
		return CComCriticalSectionInit((ATL.CComCriticalSection*)((nint)pWinModule + 4));
	}

	/// <summary>
	/// A plain pointer reinterpretation with no offset adjustment.
	/// </summary>
	internal static unsafe ATL.IAtlStringMgr* AtlStringMgrAsInterface(ATL.CAtlStringMgr* a) => (ATL.IAtlStringMgr*)a;

	internal static void doz()
	{
	}

	/// <summary>
	/// Performs no cleanup.
	/// </summary>
	internal static unsafe void DestructAtlStringMgr(ATL.CAtlStringMgr* a)
	{
	}

	/// <summary>
	/// Runs InitAtlStringMgrStatic as a side effect and returns a unchanged.
	/// </summary>
	internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitStringMgrStaticInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* a)
	{
		InitAtlStringMgrStatic();
		return a;
	}

	/// <summary>
	/// Runs the same static initialisation without needing an initializer object.
	/// </summary>
	internal static unsafe void InitStringMgrStatic() => InitAtlStringMgrStatic();

	internal static unsafe void DestructExceptionPtr(std.exception_ptr* a) => __ExceptionPtrDestroy((void*)a);

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.exception_ptr* InitExceptionPtr(std.exception_ptr* a, std.exception_ptr* _Rhs)
	{
		// The copy is delegated entirely to __ExceptionPtrCopy. DestructExceptionPtr is its
		// matching release through __ExceptionPtrDestroy.
		__ExceptionPtrCopy((void*)a, (void*)_Rhs);
		return a;
	}

	/// <summary>
	/// Zeroes the first slot instead of copying from source, so the new container starts with
	/// nothing taken from the original.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std._Container_base12* InitContainerBase(std._Container_base12* a, std._Container_base12* source)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// With a null parent, a is left unchanged; otherwise it takes the parent's first slot.
	/// </summary>
	internal static unsafe void IteratorBaseAdopt(std._Iterator_base12* a, std._Container_base12* _Parent)
	{
		if (_Parent == null)
			return;
		*(int*)a = *(int*)_Parent;
	}

	/// <summary>
	/// Starts the smart pointer as null.
	/// </summary>
	internal static unsafe OdRxObjectPtr* InitRxObjectPtr(OdRxObjectPtr* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Returns the raw stored pointer; no call is made, so reference counts are untouched.
	/// </summary>
	internal static unsafe OdRxObject* RxObjectPtrGet(OdRxObjectPtr* a) => (OdRxObject*)*(int*)a;

	/// <summary>
	/// Copies the handle as one 64-bit value.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdDbHandle* InitDbHandle(OdDbHandle* a, OdDbHandle* value)
	{
		*(long*)a = *(long*)value;
		return a;
	}

	/// <summary>
	/// The equal-point tolerance is the first double of OdGeTol.
	/// </summary>
	internal static unsafe double GeTolEqualPoint(OdGeTol* a) => *(double*)a;

	/// <summary>
	/// Copies x at offset 0 and y at offset 8.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGeVector2d* InitVector2d(OdGeVector2d* a, OdGeVector2d* source)
	{
		*(double*)a = *(double*)source;
		*(double*)((nint)a + 8) = *(double*)((nint)source + 8);
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGePoint2d* InitPoint2d(OdGePoint2d* a, OdGePoint2d* source)
	{
		*(double*)a = *(double*)source;
		*(double*)((nint)a + 8) = *(double*)((nint)source + 8);
		return a;
	}

	/// <summary>
	/// The colour is copied as a single 32-bit value.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdCmEntityColor* InitEntityColor(OdCmEntityColor* a, OdCmEntityColor* color)
	{
		*(int*)a = *(int*)color;
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdCmTransparency* InitTransparency(OdCmTransparency* a, OdCmTransparency* transparency)
	{
		*(int*)a = *(int*)transparency;
		return a;
	}

	/// <summary>
	/// Stores type at offset 0 and index at offset 4, and zeroes the third int at offset 8.
	/// </summary>
	internal static unsafe OdDbSubentId* InitSubentId(OdDbSubentId* a, uint type, int index)
	{
		*(int*)a = (int)type;
		*(int*)((nint)a + 4) = index;
		*(int*)((nint)a + 8) = 0;
		return a;
	}

	internal static unsafe OdDbSubentPathIdArray* FullSubentPathObjectIds(OdDbBaseFullSubentPath* a) => (OdDbSubentPathIdArray*)a;

	/// <summary>
	/// The default constructor yields the zero vector.
	/// </summary>
	internal static unsafe OdGeVector3d* InitVector3d(OdGeVector3d* a)
	{
		*(double*)a = 0.0;
		*(double*)((nint)a + 8) = 0.0;
		*(double*)((nint)a + 16) = 0.0;
		return a;
	}

	internal static unsafe OdGeVector3d* InitVector3d(OdGeVector3d* a, double xx, double yy, double zz)
	{
		*(double*)a = xx;
		*(double*)((nint)a + 8) = yy;
		*(double*)((nint)a + 16) = zz;
		return a;
	}

	/// <summary>
	/// Copies all three components and returns a so assignments can be chained.
	/// </summary>
	internal static unsafe OdGeVector3d* AssignVector3d(OdGeVector3d* a, OdGeVector3d* vect)
	{
		*(double*)a = *(double*)vect;
		*(double*)((nint)a + 8) = *(double*)((nint)vect + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)vect + 16);
		return a;
	}

	/// <summary>
	/// Sums the products in y, x, z order, for example (1,2,3)·(4,5,6) = 10 + 4 + 18 = 32.
	/// </summary>
	internal static unsafe double Vector3dDotProduct(OdGeVector3d* a, OdGeVector3d* vect) => *(double*)((nint)vect + 8) * *(double*)((nint)a + 8) + *(double*)vect * *(double*)a + *(double*)((nint)vect + 16) * *(double*)((nint)a + 16);

	/// <summary>
	/// Writes the point's coordinates into b and returns b; a is not modified.
	/// </summary>
	internal static unsafe OdGeVector3d* Point3dAsVector(OdGePoint3d* a, OdGeVector3d* b)
	{
		*(double*)b = *(double*)a;
		*(double*)((nint)b + 8) = *(double*)((nint)a + 8);
		*(double*)((nint)b + 16) = *(double*)((nint)a + 16);
		return b;
	}

	internal static unsafe OdGePoint3d* SetPoint3d(OdGePoint3d* a, double xx, double yy, double zz)
	{
		*(double*)a = xx;
		*(double*)((nint)a + 8) = yy;
		*(double*)((nint)a + 16) = zz;
		return a;
	}

	/// <summary>
	/// These wrappers route through odrxAlloc and odrxFree, so memory from RxHeapNew must be
	/// released with one of the two delete variants, which behave identically.
	/// </summary>
	internal static unsafe void* RxHeapNew(uint s) => odrxAlloc(s);

	internal static unsafe void RxHeapDelete(void* p) => odrxFree(p);

	internal static unsafe void RxHeapDelete2(void* p) => odrxFree(p);

	/// <summary>
	/// The min point fills offsets 0–16 and the max point fills offsets 24–40. No ordering is
	/// enforced, so min may exceed max.
	/// </summary>
	internal static unsafe OdGeExtents3d* InitExtents3d(OdGeExtents3d* a, OdGePoint3d* min, OdGePoint3d* max)
	{
		*(double*)a = *(double*)min;
		*(double*)((nint)a + 8) = *(double*)((nint)min + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)min + 16);
		*(double*)((nint)a + 24) = *(double*)max;
		*(double*)((nint)a + 24 + 8) = *(double*)((nint)max + 8);
		*(double*)((nint)a + 24 + 16) = *(double*)((nint)max + 16);
		return a;
	}

	/// <summary>
	/// Both accessors return addresses inside the extents, not copies, so writes through them
	/// change the extents.
	/// </summary>
	internal static unsafe OdGePoint3d* Extents3dMinPoint(OdGeExtents3d* a) => (OdGePoint3d*)a;

	internal static unsafe OdGePoint3d* Extents3dMaxPoint(OdGeExtents3d* a) => (OdGePoint3d*)((nint)a + 24);

	/// <summary>
	/// Copies all six doubles: min at 0–16 and max at 24–40.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdDbExtents* InitDbExtents(OdDbExtents* a, OdDbExtents* src)
	{
		*(double*)a = *(double*)src;
		*(double*)((nint)a + 8) = *(double*)((nint)src + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)src + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)src + 24);
		*(double*)((nint)a + 24 + 8) = *(double*)((nint)src + 24 + 8);
		*(double*)((nint)a + 24 + 16) = *(double*)((nint)src + 24 + 16);
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGeExtents3d* InitExtents3d(OdGeExtents3d* a, OdGeExtents3d* source)
	{
		*(double*)a = *(double*)source;
		*(double*)((nint)a + 8) = *(double*)((nint)source + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)source + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)source + 24);
		*(double*)((nint)a + 24 + 8) = *(double*)((nint)source + 24 + 8);
		*(double*)((nint)a + 24 + 16) = *(double*)((nint)source + 24 + 16);
		return a;
	}

	/// <summary>
	/// Copies the three scale factors.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGeScale3d* InitScale3d(OdGeScale3d* a, OdGeScale3d* source)
	{
		*(double*)a = *(double*)source;
		*(double*)((nint)a + 8) = *(double*)((nint)source + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)source + 16);
		return a;
	}

	/// <summary>
	/// The dimension pointer is at offset 0, the bit flags at 8 and the app data at 12. The slot at
	/// offset 4 is not read by these accessors.
	/// </summary>
	internal static unsafe OdDbDimension* DimDataDimension(OdDbDimData* a) => (OdDbDimension*)*(int*)a;

	internal static unsafe uint DimDataBitFlags(OdDbDimData* a) => (uint)*(int*)((nint)a + 8);

	internal static unsafe void* DimDataAppData(OdDbDimData* a) => *(void**)((nint)a + 12);

	/// <summary>
	/// Returns a without copying anything from source.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.te* dqv(std.te* a, std.te* source) => a;

	/// <summary>
	/// Copies field by field (byte 0, int 4, short 8, byte 10), so padding bytes in between are not
	/// copied.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGiShadowParameters* InitShadowParameters(OdGiShadowParameters* a, OdGiShadowParameters* parms)
	{
		*(byte*)a = *(byte*)parms;
		*(int*)((nint)a + 4) = *(int*)((nint)parms + 4);
		*(short*)((nint)a + 8) = *(short*)((nint)parms + 8);
		*(byte*)((nint)a + 10) = *(byte*)((nint)parms + 10);
		return a;
	}

	/// <summary>
	/// Copies the same first four fields as InitShadowParameters, then the short at 12, byte at 14,
	/// int at 16 and the doubles at 24, 32 and 40.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGiShadowParameters2* InitShadowParameters2(OdGiShadowParameters2* a, OdGiShadowParameters2* parms2)
	{
		*(byte*)a = *(byte*)parms2;
		*(int*)((nint)a + 4) = *(int*)((nint)parms2 + 4);
		*(short*)((nint)a + 8) = *(short*)((nint)parms2 + 8);
		*(byte*)((nint)a + 10) = *(byte*)((nint)parms2 + 10);
		*(short*)((nint)a + 12) = *(short*)((nint)parms2 + 12);
		*(byte*)((nint)a + 14) = *(byte*)((nint)parms2 + 14);
		*(int*)((nint)a + 16) = *(int*)((nint)parms2 + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)parms2 + 24);
		*(double*)((nint)a + 32) = *(double*)((nint)parms2 + 32);
		*(double*)((nint)a + 40) = *(double*)((nint)parms2 + 40);
		return a;
	}

	/// <summary>
	/// Returns the address of the grip point stored inline at offset 8. GripDataAlternateBasePoint,
	/// by contrast, returns a pointer stored at offset 32.
	/// </summary>
	internal static unsafe OdGePoint3d* GripDataGripPoint(OdDbGripData* a) => (OdGePoint3d*)((nint)a + 8);

	internal static unsafe void* GripDataAppData(OdDbGripData* a) => *(void**)a;

	internal static unsafe OdRxClass* GripDataAppDataClass(OdDbGripData* a) => (OdRxClass*)*(int*)((nint)a + 4);

	internal static unsafe OdGePoint3d* GripDataAlternateBasePoint(OdDbGripData* a) => (OdGePoint3d*)*(int*)((nint)a + 32);

	internal static unsafe uint GripDataBitFlags(OdDbGripData* a) => (uint)*(int*)((nint)a + 60);

	/// <summary>
	/// The three flags are single bytes at offsets 8 (cloned), 9 (primary) and 10 (owner
	/// translated); any nonzero byte reads as true.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IdPairIsCloned(OdDbIdPair* a) => *(byte*)((nint)a + 8) != (byte)0;

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IdPairIsOwnerXlated(OdDbIdPair* a) => *(byte*)((nint)a + 10) != (byte)0;

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IdPairIsPrimary(OdDbIdPair* a) => *(byte*)((nint)a + 9) != (byte)0;

	/// <summary>
	/// The four ints are copied directly, while the matrix at offset 16 is copied through
	/// CopyConstructMatrix3d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdGiMapper* InitGiMapper(OdGiMapper* a, OdGiMapper* mapper)
	{
		*(int*)a = *(int*)mapper;
		*(int*)((nint)a + 4) = *(int*)((nint)mapper + 4);
		*(int*)((nint)a + 8) = *(int*)((nint)mapper + 8);
		*(int*)((nint)a + 12) = *(int*)((nint)mapper + 12);
		CopyConstructMatrix3d((OdGeMatrix3d*)((nint)a + 16), (OdGeMatrix3d*)((nint)mapper + 16));
		return a;
	}

	/// <summary>
	/// Each culling shape reports a fixed primitive type, independent of its contents.
	/// </summary>
	internal static unsafe OdGsCullingPrimitive.PrimitiveType CullingBBoxPrimitiveType(OdGsCullingBBox* a) => OdGsCullingPrimitive.PrimitiveType.kBoundBox;

	internal static unsafe OdGsCullingPrimitive.PrimitiveType CullingBSpherePrimitiveType(OdGsCullingBSphere* a) => OdGsCullingPrimitive.PrimitiveType.kBoundSphere;

	/// <summary>
	/// Sphere, surface and bound block are all torn down through the OdGeEntity3d destructor.
	/// </summary>
	internal static unsafe void DestructGeSphere(OdGeSphere* a) => DestructGeEntity3d((OdGeEntity3d*)a);

	internal static unsafe void DestructGeSurface(OdGeSurface* a) => DestructGeEntity3d((OdGeEntity3d*)a);

	internal static unsafe OdGsCullingPrimitive.PrimitiveType CullingOBBoxPrimitiveType(OdGsCullingOBBox* a) => OdGsCullingPrimitive.PrimitiveType.kOrientedBox;

	internal static unsafe void DestructBoundBlock3d(OdGeBoundBlock3d* a) => DestructGeEntity3d((OdGeEntity3d*)a);

	internal static unsafe OdSiShape* SiShapeClone(OdSiShape* a) => (OdSiShape*)0;

	internal static unsafe void SiShapeTransform(OdSiShape* a, OdGeMatrix3d* mtx)
	{
	}

	/// <summary>
	/// Zeroes all seven doubles. Offsets 24–48 are the plane coefficients that
	/// GetVolumePlaneCoefficients reads.
	/// </summary>
	internal static unsafe OdSi.Volume.PlaneImpl* InitVolumePlane(OdSi.Volume.PlaneImpl* a)
	{
		*(double*)a = 0.0;
		*(double*)((nint)a + 8) = 0.0;
		*(double*)((nint)a + 16) = 0.0;
		*(double*)((nint)a + 24) = 0.0;
		*(double*)((nint)a + 24 + 8) = 0.0;
		*(double*)((nint)a + 24 + 16) = 0.0;
		*(double*)((nint)a + 48) = 0.0;
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe OdSi.Volume.PlaneImpl* InitVolumePlane(OdSi.Volume.PlaneImpl* a, OdSi.Volume.PlaneImpl* pl2)
	{
		*(double*)a = *(double*)pl2;
		*(double*)((nint)a + 8) = *(double*)((nint)pl2 + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)pl2 + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)pl2 + 24);
		*(double*)((nint)a + 24 + 8) = *(double*)((nint)pl2 + 24 + 8);
		*(double*)((nint)a + 24 + 16) = *(double*)((nint)pl2 + 24 + 16);
		*(double*)((nint)a + 48) = *(double*)((nint)pl2 + 48);
		return a;
	}

	/// <summary>
	/// Returns a, b and c from offsets 24, 32 and 40, and d from 48. The doubles at 0–16 are not
	/// part of the coefficients.
	/// </summary>
	internal static unsafe void GetVolumePlaneCoefficients(
	  OdSi.Volume.PlaneImpl* e,
	  double* a,
	  double* b,
	  double* c,
	  double* d)
	{
		*a = *(double*)((nint)e + 24);
		*b = *(double*)((nint)e + 32);
		*c = *(double*)((nint)e + 40);
		*d = *(double*)((nint)e + 48);
	}

	/// <summary>
	/// Allocates 352 bytes and copy-constructs into them. constructed becomes true only after the
	/// constructor returns, so if it throws, the finally block frees the block and the exception
	/// propagates. A null allocation returns null.
	/// </summary>
	internal static unsafe OdSiShape* VolumeClone(OdSi.Volume* a)
	{
		OdSi.Volume* volumePtr = (OdSi.Volume*)@new(352U);
		bool constructed = false;
		OdSi.Volume* copy;
		try
		{
			copy = volumePtr != null ? CopyConstructVolume(volumePtr, a) : (OdSi.Volume*)0;
			constructed = true;
		}
		finally
		{
			if (!constructed)
				delete((void*)volumePtr, 352U);
		}
		return (OdSiShape*)copy;
	}

	internal static unsafe void VolumeTransform(OdSi.Volume* a, OdGeMatrix3d* mtx)
	{
		// The plane count is the uint at offset 4; a count of zero returns before any plane is
		// touched.
		uint index = 0;
		if (index >= *(uint*)((nint)a + 4))
			return;
		// Planes start at offset 8 and are 56 bytes each. The one-byte enabled flags follow at 8 +
		// 336 = 344, which is room for 6 planes (6 × 56 = 336).
		OdSi.Volume* plane = (OdSi.Volume*)((nint)a + 8);
		OdSi.Volume* enabled = (OdSi.Volume*)((nint)a + 8 + 8 * 42);
		do
		{
			// Disabled planes are skipped, but both index and plane still advance, so flag i
			// always pairs with plane i.
			if (*(sbyte*)((nint)enabled + (nint)(long)index) != (sbyte)0)
				TransformVolumePlane((OdSi.Volume.PlaneImpl*)plane, mtx);
			++index;
			plane = (OdSi.Volume*)((nint)plane + 56);
		}
		while (index < *(uint*)((nint)a + 4));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsBoxVertexInsidePlane(
	  OdGePoint3d* min,
	  OdGePoint3d* max,
	  OdSi.Volume.PlaneImpl* plane,
	  OdGeTol* tol)
	{
		// Picks the box corner farthest along the plane normal: max on each axis with a positive
		// normal component, otherwise min. For example, with normal (1,0,0), d = -5 and box x in
		// [0,10], x = 10 gives 5 ≥ -tol, which is true. With x in [0,3], the result is -2, which
		// is false, so the whole box lies on the negative side.
		double normalX = *(double*)((nint)plane + 24);
		double normalY = *(double*)((nint)plane + 32);
		double normalZ = *(double*)((nint)plane + 40);
		double distance = *(double*)((nint)plane + 48);
		double x = normalX > 0.0 ? *(double*)max : *(double*)min;
		double y = normalY > 0.0 ? *(double*)((nint)max + 8) : *(double*)((nint)min + 8);
		double z = normalZ > 0.0 ? *(double*)((nint)max + 16) : *(double*)((nint)min + 16);
		return normalY * y + normalX * x + normalZ * z + distance >= -*(double*)tol;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool VolumeContains(
	  OdSi.Volume* a,
	  OdGeExtents3d* extents,
	  [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool planar,
	  OdGeTol* tol)
	{
		// The first pass tests each enabled plane's farthest corner.
		uint index = 0;
		OdSi.Volume* plane = (OdSi.Volume*)((nint)a + 8);
		OdSi.Volume* enabled = (OdSi.Volume*)((nint)a + 8 + 8 * 42);
		while (index < *(uint*)((nint)a + 4))
		{
			if (*(sbyte*)((nint)enabled + (nint)(long)index) != (sbyte)0 && !IsBoxVertexInsidePlane((OdGePoint3d*)extents, (OdGePoint3d*)((nint)extents + 24), (OdSi.Volume.PlaneImpl*)plane, tol))
				return false;
			++index;
			plane = (OdSi.Volume*)((nint)plane + 56);
		}
		// The second pass swaps min and max, so IsBoxVertexInsidePlane picks the nearest corner.
		// Passing both passes means the whole box lies on the non-negative side of every enabled
		// plane within tolerance. With no planes, the result is true.
		index = 0;
		plane = (OdSi.Volume*)((nint)a + 8);
		while (index < *(uint*)((nint)a + 4))
		{
			if (*(sbyte*)((nint)enabled + (nint)(long)index) != (sbyte)0 && !IsBoxVertexInsidePlane((OdGePoint3d*)((nint)extents + 24), (OdGePoint3d*)extents, (OdSi.Volume.PlaneImpl*)plane, tol))
				return false;
			++index;
			plane = (OdSi.Volume*)((nint)plane + 56);
		}
		return true;
	}

	/// <summary>
	/// Only the farthest-corner test is made, so false means the box lies wholly outside at least
	/// one enabled plane. A box that passes for every plane returns true.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool VolumeIntersects(
	  OdSi.Volume* a,
	  OdGeExtents3d* extents,
	  [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool planar,
	  OdGeTol* tol)
	{
		uint index = 0;
		OdSi.Volume* plane = (OdSi.Volume*)((nint)a + 8);
		OdSi.Volume* enabled = (OdSi.Volume*)((nint)a + 8 + 8 * 42);
		while (index < *(uint*)((nint)a + 4))
		{
			if (*(sbyte*)((nint)enabled + (nint)(long)index) != (sbyte)0 && !IsBoxVertexInsidePlane((OdGePoint3d*)extents, (OdGePoint3d*)((nint)extents + 24), (OdSi.Volume.PlaneImpl*)plane, tol))
				return false;
			++index;
			plane = (OdSi.Volume*)((nint)plane + 56);
		}
		return true;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool BBoxContains(
	  OdSi.BBox* a,
	  OdGeExtents3d* extents,
	  [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool planar,
	  OdGeTol* tol)
	{
		// True only when the bound block at offset 4 classifies the extents as kIn.
		return ClassifyBoundBlockExtents((OdGeBoundBlock3d*)((nint)a + 4), extents, tol) == GePlanes.kIn;
	}

	/// <summary>
	/// The transform is applied to the bound block entity at offset 4.
	/// </summary>
	internal static unsafe void BBoxTransform(OdSi.BBox* a, OdGeMatrix3d* mtx) => TransformGeEntity3d((OdGeEntity3d*)((nint)a + 4), mtx);

	/// <summary>
	/// Releases using the pointer stored at offset 48 minus 16.
	/// </summary>
	internal static unsafe void DestructClipBoundary(OdGiClipBoundary* a) => ReleaseClipPointBuffer(*(int*)((nint)a + 48) - 16);

	internal static unsafe GcDMMXMLAttribute* CopyXmlAttribute(GcDMMXMLAttribute* a, GcDMMXMLAttribute* src)
	{
		// Self-assignment is skipped. Otherwise all four slots are zeroed first, so each setter's
		// OperatorDelete receives zero rather than an existing pointer, which matters when
		// InitXmlAttribute calls this on uninitialised memory. The setters then allocate fresh
		// copies, so a and src share no buffers.
		if ((nint)a != (nint)src)
		{
			*(int*)a = 0;
			*(int*)((nint)a + 4) = 0;
			*(int*)((nint)a + 8) = 0;
			*(int*)((nint)a + 12) = 0;
			SetXmlAttributeNamespace(a, (char*)*(int*)src);
			SetXmlAttributeNamespaceUrl(a, (char*)*(int*)((nint)src + 4));
			SetXmlAttributeName(a, (char*)*(int*)((nint)src + 8));
			SetXmlAttributeValue(a, (char*)*(int*)((nint)src + 12));
		}
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe GcDMMXMLAttribute* InitXmlAttribute(GcDMMXMLAttribute* a, GcDMMXMLAttribute* src)
	{
		CopyXmlAttribute(a, src);
		return a;
	}

	internal static unsafe void SetXmlAttributeNamespace(GcDMMXMLAttribute* a, char* ns)
	{
		// Frees the current buffer before replacing it. A null ns stores zero.
		OperatorDelete(*(void**)a);
		if ((nint)0 != (nint)ns)
		{
			// Scans to the zero terminator. For "ab", the byte distance is 4, shifted right by 1
			// gives 2, plus 1 for the terminator gives length 3 and size 6 bytes. Lengths above
			// int.MaxValue request uint.MaxValue bytes.
			char* ptr = ns;
			if (*(short*)ns != (short)0)
			{
				do
				{
					++ptr;
				}
				while (*(short*)ptr != (short)0);
			}
			uint length = (uint)((int)((nint)ptr - (nint)ns >> 1) + 1);
			uint size = length <= int.MaxValue ? 2U * length : uint.MaxValue;
			void* buffer = OperatorNew(size);
			*(int*)a = (int)buffer;
			wcscpy_s((char*)buffer, length, ns);
		}
		else
			*(int*)a = 0;
	}

	/// <summary>
	/// Returns the stored buffer itself, which the attribute continues to own.
	/// </summary>
	internal static unsafe char* GetXmlAttributeNamespace(GcDMMXMLAttribute* a) => (char*)*(int*)a;

	/// <summary>
	/// Uses the same free, measure, allocate and copy sequence as SetXmlAttributeNamespace, on the
	/// slot at offset 4.
	/// </summary>
	internal static unsafe void SetXmlAttributeNamespaceUrl(GcDMMXMLAttribute* a, char* nsUrl)
	{
		OperatorDelete((void*)*(int*)((nint)a + 4));
		if ((nint)0 != (nint)nsUrl)
		{
			char* ptr = nsUrl;
			if (*(short*)nsUrl != (short)0)
			{
				do
				{
					++ptr;
				}
				while (*(short*)ptr != (short)0);
			}
			uint length = (uint)((int)((nint)ptr - (nint)nsUrl >> 1) + 1);
			uint size = length <= int.MaxValue ? 2U * length : uint.MaxValue;
			void* buffer = OperatorNew(size);
			*(int*)((nint)a + 4) = (int)buffer;
			wcscpy_s((char*)buffer, length, nsUrl);
		}
		else
			*(int*)((nint)a + 4) = 0;
	}

	internal static unsafe char* GetXmlAttributeNamespaceUrl(GcDMMXMLAttribute* a) => *(char**)((nint)a + 4);

	/// <summary>
	/// Uses the same sequence on the name slot at offset 8.
	/// </summary>
	internal static unsafe void SetXmlAttributeName(GcDMMXMLAttribute* a, char* attName)
	{
		OperatorDelete((void*)*(int*)((nint)a + 8));
		if ((nint)0 != (nint)attName)
		{
			char* ptr = attName;
			if (*(short*)attName != (short)0)
			{
				do
				{
					++ptr;
				}
				while (*(short*)ptr != (short)0);
			}
			uint length = (uint)((int)((nint)ptr - (nint)attName >> 1) + 1);
			uint size = length <= int.MaxValue ? 2U * length : uint.MaxValue;
			void* buffer = OperatorNew(size);
			*(int*)((nint)a + 8) = (int)buffer;
			wcscpy_s((char*)buffer, length, attName);
		}
		else
			*(int*)((nint)a + 8) = 0;
	}

	internal static unsafe char* GetXmlAttributeName(GcDMMXMLAttribute* a) => *(char**)((nint)a + 8);

	/// <summary>
	/// Uses the same sequence on the value slot at offset 12.
	/// </summary>
	internal static unsafe void SetXmlAttributeValue(GcDMMXMLAttribute* a, char* attValue)
	{
		OperatorDelete((void*)*(int*)((nint)a + 12));
		if ((nint)0 != (nint)attValue)
		{
			char* ptr = attValue;
			if (*(short*)attValue != (short)0)
			{
				do
				{
					++ptr;
				}
				while (*(short*)ptr != (short)0);
			}
			uint length = (uint)((int)((nint)ptr - (nint)attValue >> 1) + 1);
			uint size = length <= int.MaxValue ? 2U * length : uint.MaxValue;
			void* buffer = OperatorNew(size);
			*(int*)((nint)a + 12) = (int)buffer;
			wcscpy_s((char*)buffer, length, attValue);
		}
		else
			*(int*)((nint)a + 12) = 0;
	}

	internal static unsafe char* GetXmlAttributeValue(GcDMMXMLAttribute* a) => *(char**)((nint)a + 12);

	/// <summary>
	/// Clears all four slots without freeing them, so the buffers are no longer reachable through
	/// a.
	/// </summary>
	internal static unsafe void ZeroXmlAttribute(GcDMMXMLAttribute* a)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		*(int*)((nint)a + 8) = 0;
		*(int*)((nint)a + 12) = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe GcDMMNode* CopyNode(GcDMMNode* a, GcDMMNode* src)
	{
		*(int*)((nint)a + 4) = 0;
		if ((nint)a != (nint)src)
		{
			*(int*)a = *(int*)src;
			SetNodeName(a, (char*)*(int*)((nint)src + 4));
		}
		return a;
	}

	/// <summary>
	/// The node number lives at offset 0.
	/// </summary>
	internal static unsafe void SetNodeNumber(GcDMMNode* a, int number) => *(int*)a = number;

	internal static unsafe void SetNodeName(GcDMMNode* a, char* name)
	{
		uint oldName;
		// Unlike the attribute setters, the old name is freed only when nonzero, and the slot is
		// zeroed right away. If no new name is stored, the slot then stays zero.
		if (0U != (oldName = (uint)*(int*)((nint)a + 4)))
		{
			OperatorDelete((void*)oldName);
			*(int*)((nint)a + 4) = 0;
		}
		if ((nint)0 != (nint)name)
		{
			char* ptr = name;
			if (*(short*)name != (short)0)
			{
				do
				{
					++ptr;
				}
				while (*(short*)ptr != (short)0);
			}
			// Length includes the terminator, so "ab" gives 3 characters in a 6-byte buffer, as in
			// the attribute setters.
			uint length = (uint)((int)((nint)ptr - (nint)name >> 1) + 1);
			uint size = length <= int.MaxValue ? 2U * length : uint.MaxValue;
			void* buffer = OperatorNew(size);
			*(int*)((nint)a + 4) = (int)buffer;
			wcscpy_s((char*)buffer, length, name);
		}
		else
			*(int*)((nint)a + 4) = 0;
	}
}
