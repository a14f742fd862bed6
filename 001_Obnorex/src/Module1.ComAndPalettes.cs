/*
 * Supplies raw-pointer helpers for a mixed native and managed module. They copy small GDI+ value
 * types, set up and tear down GDI+ and a device-context cache, and wrap COM strings and VARIANTs,
 * raising through _com_issue_error on failure. They also cover reference-counted arrays whose
 * 16-byte header sits before the element data, and checked integer addition. Native structures are
 * reached by fixed byte offsets, with 4-byte pointers stored as int. Managed drop-target and
 * palette-set objects are tied to native objects through GCHandle values kept in a root field, and
 * native callbacks fire events on the managed object found through that handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using NordaRia.Windows;

partial class Module1
{
    /// <summary>
    /// Copies a node unless both pointers name the same node. The first int is copied directly,
    /// while the value at offset 4 is handed to AssignNodeValue instead of being copied as an int.
    /// </summary>
    internal static unsafe GcDMMNode* AssignNode(GcDMMNode* node, GcDMMNode* src)
    {
        // Self-assignment returns at once, so nothing is read from a node while it is being
        // overwritten.
        if (node == src)
        {
            return node;
        }
        *(int*)node = *(int*)src;
        AssignNodeValue(node, *(int*)((byte*)src + 4));
        return node;
    }

    /// <summary>
    /// ClearEvent runs on the target first. Then the header ints at 0 to 12 and the short at 20 are
    /// copied, and the list slot at 16 and the value area from 24 to 47 are zeroed. Last, the value
    /// is copied according to the type code at offset 8.
    /// </summary>
    internal static unsafe CHcEvent* AssignEvent(CHcEvent* target, CHcEvent* src)
    {
        ClearEvent(target);
        *(int*)target = *(int*)src;
        *(int*)((byte*)target + 4) = *(int*)((byte*)src + 4);
        *(int*)((byte*)target + 8) = *(int*)((byte*)src + 8);
        *(int*)((byte*)target + 12) = *(int*)((byte*)src + 12);
        *(short*)((byte*)target + 20) = *(short*)((byte*)src + 20);
        *(int*)((byte*)target + 16) = 0;
        *(double*)((byte*)target + 40) = 0d;
        *(double*)((byte*)target + 32) = 0d;
        // value points at offset 24, the start of the value area that all three branches below
        // write into.
        double* value = (double*)((byte*)target + 24);
        *value = 0d;
        // Type 7 keeps a string pointer at 24, and type 12 keeps two ints at 24 and 28 plus a list
        // at 16. Every other type keeps three doubles at 24, 32 and 40.
        int valueType = *(int*)((byte*)src + 8);
        if (valueType == 7)
        {
            // The source string goes to odutUpdString with the target's slot as destination; that
            // slot was zeroed just above.
            odutUpdString((char*)*(int*)((byte*)src + 24), (char**)value);
        }
        else if (valueType == 12)
        {
            *(int*)value = *(int*)((byte*)src + 24);
            *(int*)((byte*)target + 28) = *(int*)((byte*)src + 28);
            // The source list at offset 16 goes to odutDupList with the target's list slot as
            // destination; that slot was set to zero above.
            odutDupList((resbuf*)*(int*)((byte*)src + 16), (resbuf**)((byte*)target + 16));
        }
        else
        {
            *value = *(double*)((byte*)src + 24);
            *(double*)((byte*)target + 32) = *(double*)((byte*)src + 32);
            *(double*)((byte*)target + 40) = *(double*)((byte*)src + 40);
        }
        return target;
    }

    /// <summary>
    /// Copies the two floats at offsets 0 and 4 and returns the target so calls can be chained.
    /// </summary>
    internal static unsafe Gdiplus.SizeF* CopySizeF(Gdiplus.SizeF* target, Gdiplus.SizeF* size)
    {
        *(float*)target = *(float*)size;
        *(float*)((byte*)target + 4) = *(float*)((byte*)size + 4);
        return target;
    }

    /// <summary>
    /// Same two-field copy as CopySizeF, with ints in place of floats.
    /// </summary>
    internal static unsafe Gdiplus.Size* CopySize(Gdiplus.Size* target, Gdiplus.Size* size)
    {
        *(int*)target = *(int*)size;
        *(int*)((byte*)target + 4) = *(int*)((byte*)size + 4);
        return target;
    }

    /// <summary>
    /// Copies x and y as two floats and returns the target.
    /// </summary>
    internal static unsafe Gdiplus.PointF* CopyPointF(Gdiplus.PointF* target, Gdiplus.PointF* point)
    {
        *(float*)target = *(float*)point;
        *(float*)((byte*)target + 4) = *(float*)((byte*)point + 4);
        return target;
    }

    /// <summary>
    /// Integer form of CopyPointF.
    /// </summary>
    internal static unsafe Gdiplus.Point* CopyPoint(Gdiplus.Point* target, Gdiplus.Point* point)
    {
        *(int*)target = *(int*)point;
        *(int*)((byte*)target + 4) = *(int*)((byte*)point + 4);
        return target;
    }

    /// <summary>
    /// The native handle at offset 0 is zeroed before GdipCloneStringFormat writes the clone into
    /// it. The returned status is kept at offset 4 as the object's last result.
    /// </summary>
    internal static unsafe Gdiplus.StringFormat* CloneStringFormat(Gdiplus.StringFormat* target, Gdiplus.StringFormat* source)
    {
        *(int*)target = 0;
        *(int*)((byte*)target + 4) = (int)GdipCloneStringFormat((Gdiplus.GpStringFormat*)*(int*)source, (Gdiplus.GpStringFormat**)target);
        return target;
    }

    /// <summary>
    /// Overwrites the first field with the native path handle, replacing whatever value it held.
    /// </summary>
    internal static unsafe void SetNativePath(Gdiplus.GraphicsPath* path, Gdiplus.GpPath* nativePath)
    {
        *(int*)path = (int)nativePath;
    }

    /// <summary>
    /// Stores a failing status at offset 4 and returns it. An Ok status leaves the stored value
    /// alone, so an earlier failure stays visible after later successful calls.
    /// </summary>
    internal static unsafe Gdiplus.Status SetPathStatus(Gdiplus.GraphicsPath* path, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((byte*)path + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    /// <summary>
    /// Runs the GDI+ static setup before the device-context cache setup and returns the initializer
    /// unchanged.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CImageStaticInitializer* InitImageStatics(ATL.ATLImplementationDetails.CImageStaticInitializer* initializer)
    {
        InitGdiPlusStatic();
        InitDCCacheStatic();
        return initializer;
    }

    /// <summary>
    /// The GDI+ token is at offset 0, a critical section at 4, and further ints at 28 and 32, with
    /// 32 holding an error result. All three ints start at zero, so a later release finds no token
    /// to shut down.
    /// </summary>
    internal static unsafe ATL.CImage.CInitGDIPlus* InitGdiPlus(ATL.CImage.CInitGDIPlus* init)
    {
        *(int*)init = 0;
        *(int*)((byte*)init + 28) = 0;
        *(int*)((byte*)init + 32) = 0;
        // A zero return means the critical section could not be set up. The error is then
        // converted and stored at offset 32 rather than thrown.
        if (InitCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)init + 4), 0u, 0u) == 0)
        {
            uint error = GetLastError();
            int result;
            // Zero and negative values are kept as they are, and positive Win32 codes are mapped
            // like HRESULT_FROM_WIN32. Example: error 8 becomes 8 | 0x80070000 = 0x80070008,
            // stored as -2147024888.
            if ((int)error <= 0)
            {
                result = (int)error;
            }
            else
            {
                result = (int)error & 65535 | -2147024896;
            }
            *(int*)((byte*)init + 32) = result;
        }
        return init;
    }

    /// <summary>
    /// Teardown only runs ReleaseGdiPlus on the same object.
    /// </summary>
    internal static unsafe void DestroyGdiPlus(ATL.CImage.CInitGDIPlus* init)
    {
        ReleaseGdiPlus(init);
    }

    /// <summary>
    /// Holds the critical section at offset 4 while reading and clearing the token, so two
    /// concurrent releases cannot both shut down GDI+ with one token.
    /// </summary>
    internal static unsafe void ReleaseGdiPlus(ATL.CImage.CInitGDIPlus* init)
    {
        uint token;
        ATL.CImage.CInitGDIPlus* section = (ATL.CImage.CInitGDIPlus*)((byte*)init + 4);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        token = (uint)(*(int*)init);
        // A zero token means GDI+ was not started or was already shut down. Clearing the token
        // afterwards makes a second release do nothing.
        if (token != 0u)
        {
            GdiplusShutdown(token);
        }
        *(int*)init = 0;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }

    /// <summary>
    /// Zeroes the cache's four slots so DestroyDCCache finds no device contexts to delete.
    /// </summary>
    internal static unsafe ATL.CImage.CDCCache* InitDCCache(ATL.CImage.CDCCache* cache)
    {
        *(int*)cache = 0;
        *(int*)((byte*)cache + 4) = 0;
        *(int*)((byte*)cache + 8) = 0;
        *(int*)((byte*)cache + 12) = 0;
        return cache;
    }

    /// <summary>
    /// Walks the four 4-byte slots and calls DeleteDC on each nonzero one, skipping empty slots.
    /// </summary>
    internal static unsafe void DestroyDCCache(ATL.CImage.CDCCache* cache)
    {
        int index = 0;
        do
        {
            uint dc = (uint)(*(int*)((byte*)cache + index * 4));
            if (dc != 0u)
            {
                DeleteDC(dc);
            }
            index = index + 1;
        } while (index < 4);
    }

    /// <summary>
    /// Negative HRESULTs are failures and raise through _com_issue_error; zero and positive success
    /// codes return normally.
    /// </summary>
    internal static void CheckHResult(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// The destination is initialized first so VariantCopy sees an empty VARIANT, then the source
    /// is copied into it; a failed copy raises.
    /// </summary>
    internal static unsafe _variant_t* InitVariant(_variant_t* variant, _variant_t* varSrc)
    {
        VariantInit((tagVARIANT*)variant);
        int hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
        return variant;
    }

    /// <summary>
    /// Elements lie 12 bytes apart, starting at the data pointer in the first field, so index 3
    /// gives base + 36. There is no bounds check, so the index must already be valid.
    /// </summary>
    internal static unsafe GcDMMWideString* GetWideStringAt(GcDMMWideStringArray* array, int arrayIndex)
    {
        return (GcDMMWideString*)(arrayIndex * 12 + *(int*)array);
    }

    /// <summary>
    /// Same indexing with a 24-byte stride: index 2 gives base + 48, unchecked.
    /// </summary>
    internal static unsafe GcDMMEPlotProperty* GetPlotPropertyAt(GcDMMEPlotPropertyArray* array, int arrayIndex)
    {
        return (GcDMMEPlotProperty*)(arrayIndex * 24 + *(int*)array);
    }

    /// <summary>
    /// The array's first field points at the element data, and the buffer header sits 16 bytes
    /// before it. ReleaseDashBuffer receives that header address.
    /// </summary>
    internal static unsafe void ReleaseDashArray(OdGiDgLinetypeDashArray* array)
    {
        ReleaseDashBuffer(*(int*)array - 16);
    }

    /// <summary>
    /// Reads the raw object pointer from the first field; nothing else is changed.
    /// </summary>
    internal static unsafe OdDbDimension* GetDimension(OdDbDimensionPtr* pointer)
    {
        return (OdDbDimension*)*(int*)pointer;
    }

    /// <summary>
    /// The assignment goes through AssignDimensionObject with the source's raw pointer rather than
    /// copying the int directly.
    /// </summary>
    internal static unsafe OdDbDimensionPtr* AssignDimension(OdDbDimensionPtr* pointer, OdDbDimensionPtr* pObject)
    {
        AssignDimensionObject(pointer, *(int*)pObject);
        return pointer;
    }

    /// <summary>
    /// The pointer starts null, so InitDimensionFromObject begins from an empty pointer before
    /// taking the object from the generic pointer.
    /// </summary>
    internal static unsafe OdDbDimensionPtr* InitDimensionPtr(OdDbDimensionPtr* pointer, OdRxObjectPtr* pObject)
    {
        *(int*)pointer = 0;
        InitDimensionFromObject(pointer, *(int*)pObject);
        return pointer;
    }

    /// <summary>
    /// Produces an empty pointer.
    /// </summary>
    internal static unsafe OdDbDimensionPtr* InitDimensionPtr(OdDbDimensionPtr* pointer)
    {
        *(int*)pointer = 0;
        return pointer;
    }

    /// <summary>
    /// Same header arithmetic as ReleaseDashArray: the buffer starts 16 bytes before the point
    /// data.
    /// </summary>
    internal static unsafe void ReleasePointArray(OdGePoint2dArray* array)
    {
        ReleasePointBuffer(*(int*)array - 16);
    }

    /// <summary>
    /// The count at offset 4 bounds the index and each char is 2 bytes wide. Index 5 of a 10-char
    /// array returns data + 10.
    /// </summary>
    internal static unsafe ushort* GetCharAt(ATL.CharSimpleArray* array, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)array + 4))
        {
            return (ushort*)(nIndex * 2 + *(int*)array);
        }
        // Negative or too-large indexes raise a structured exception; null is returned only if
        // that call comes back.
        AtlRaiseException(3221225612u, 1u);
        return null;
    }

    /// <summary>
    /// Frees the storage if there is any, then zeroes both size fields at offsets 4 and 8. The
    /// array ends up empty whether or not it had storage.
    /// </summary>
    internal static unsafe void RemoveAllChars(ATL.CharSimpleArray* array)
    {
        uint data = (uint)(*(int*)array);
        if (data != 0u)
        {
            free(data);
            *(int*)array = 0;
        }
        *(int*)((byte*)array + 4) = 0;
        *(int*)((byte*)array + 8) = 0;
    }

    /// <summary>
    /// Reads the element count at offset 4, the same value GetCharAt checks indexes against.
    /// </summary>
    internal static unsafe int GetCharCount(ATL.CharSimpleArray* array)
    {
        return *(int*)((byte*)array + 4);
    }

    /// <summary>
    /// All three fields start at zero, meaning no storage and no elements.
    /// </summary>
    internal static unsafe ATL.CharSimpleArray* InitCharArray(ATL.CharSimpleArray* array)
    {
        *(int*)array = 0;
        *(int*)((byte*)array + 4) = 0;
        *(int*)((byte*)array + 8) = 0;
        return array;
    }

    /// <summary>
    /// Increments the counter held in the buffer header's first int.
    /// </summary>
    internal static unsafe void AddRefDashBuffer(OdGiDgLinetypeDashArray.Buffer* buffer)
    {
        *(int*)buffer = *(int*)buffer + 1;
    }

    /// <summary>
    /// Element data begins right after the 16-byte header; this is the inverse of GetDashBuffer.
    /// </summary>
    internal static unsafe OdGiDgLinetypeDash* GetDashBufferData(OdGiDgLinetypeDashArray.Buffer* buffer)
    {
        return (OdGiDgLinetypeDash*)((byte*)buffer + 16);
    }

    /// <summary>
    /// Steps back 16 bytes from the data pointer to reach the header.
    /// </summary>
    internal static unsafe OdGiDgLinetypeDashArray.Buffer* GetDashBuffer(OdGiDgLinetypeDashArray* array)
    {
        return (OdGiDgLinetypeDashArray.Buffer*)(*(int*)array - 16);
    }

    /// <summary>
    /// Returns the element pointer held in the array's first field, unchecked.
    /// </summary>
    internal static unsafe OdGiDgLinetypeDash* GetDashData(OdGiDgLinetypeDashArray* array)
    {
        return (OdGiDgLinetypeDash*)*(int*)array;
    }

    /// <summary>
    /// Has no body, so destroying a range of dash elements does no per-element work, whatever
    /// numObjects is.
    /// </summary>
    internal static unsafe void DestroyDashes(OdGiDgLinetypeDash* objects, int numObjects)
    {
    }

    /// <summary>
    /// Reads the raw pointer in the smart pointer's first field without checking for null; the
    /// getters below follow the same pattern.
    /// </summary>
    internal static unsafe OdGsMaterialCache* GetMaterialCache(OdGsMaterialCachePtr* pointer)
    {
        return (OdGsMaterialCache*)*(int*)pointer;
    }

    internal static unsafe OdGiMaterialTexture* GetMaterialTexture(OdGiMaterialTexturePtr* pointer)
    {
        return (OdGiMaterialTexture*)*(int*)pointer;
    }

    internal static unsafe OdGiVariant* GetVariant(OdGiVariantPtr* pointer)
    {
        return (OdGiVariant*)*(int*)pointer;
    }

    /// <summary>
    /// Same read as GetDimension.
    /// </summary>
    internal static unsafe OdDbDimension* GetDimensionPointer(OdDbDimensionPtr* pointer)
    {
        return (OdDbDimension*)*(int*)pointer;
    }

    /// <summary>
    /// Same counter increment as AddRefDashBuffer, for double-array buffers.
    /// </summary>
    internal static unsafe void AddRefDoubleBuffer(OdDoubleArray.Buffer* buffer)
    {
        *(int*)buffer = *(int*)buffer + 1;
    }

    internal static unsafe OdDbDatabase* GetDatabase(OdDbDatabasePtr* pointer)
    {
        return (OdDbDatabase*)*(int*)pointer;
    }

    internal static unsafe void AddRefPointBuffer(OdGePoint2dArray.Buffer* buffer)
    {
        *(int*)buffer = *(int*)buffer + 1;
    }

    /// <summary>
    /// Point buffers use the same 16-byte header layout as dash buffers.
    /// </summary>
    internal static unsafe OdGePoint2d* GetPointBufferData(OdGePoint2dArray.Buffer* buffer)
    {
        return (OdGePoint2d*)((byte*)buffer + 16);
    }

    internal static unsafe OdGePoint2dArray.Buffer* GetPointBuffer(OdGePoint2dArray* array)
    {
        return (OdGePoint2dArray.Buffer*)(*(int*)array - 16);
    }

    internal static unsafe OdGePoint2d* GetPointData(OdGePoint2dArray* array)
    {
        return (OdGePoint2d*)*(int*)array;
    }

    /// <summary>
    /// The first field points at a block of stub pointers, so indexing the result yields each stub.
    /// </summary>
    internal static unsafe OdDbStub** GetStubData(OdDbStubPtrArray* array)
    {
        return (OdDbStub**)*(int*)array;
    }

    internal static unsafe OdResBuf* GetResBuf(OdResBufPtr* pointer)
    {
        return (OdResBuf*)*(int*)pointer;
    }

    internal static unsafe OdGiDrawable* GetDrawable(OdGiDrawablePtr* pointer)
    {
        return (OdGiDrawable*)*(int*)pointer;
    }

    /// <summary>
    /// Double arrays use the same 16-byte header placement as the other arrays.
    /// </summary>
    internal static unsafe OdDoubleArray.Buffer* GetDoubleBuffer(OdDoubleArray* array)
    {
        return (OdDoubleArray.Buffer*)(*(int*)array - 16);
    }

    internal static unsafe double* GetDoubleData(OdDoubleArray* array)
    {
        return (double*)*(int*)array;
    }

    internal static unsafe OdRxDictionaryIterator* GetDictionaryIterator(OdRxDictionaryIteratorPtr* pointer)
    {
        return (OdRxDictionaryIterator*)*(int*)pointer;
    }

    /// <summary>
    /// The byte at offset 4 acts as a flag: the wide-string buffer at offset 0 is released only
    /// while that byte is zero.
    /// </summary>
    internal static unsafe void ReleaseReallocator(GcDMMWideStringArray.reallocator* reallocator)
    {
        if (*(byte*)((byte*)reallocator + 4) == 0)
        {
            ReleaseWideStringBuffer(*(int*)reallocator);
        }
    }

    /// <summary>
    /// Has no body; destroying one dash does no work.
    /// </summary>
    internal static unsafe void DestroyDashes(OdGiDgLinetypeDash* pObject)
    {
    }

    /// <summary>
    /// Has no body; no per-element work is done for points.
    /// </summary>
    internal static unsafe void DestroyPoints(OdGePoint2d* objects, int numObjects)
    {
    }

    /// <summary>
    /// Constructs numObjects copies of value, from the last slot back to the first. With 3 objects,
    /// the slots at offsets 24, 12 and 0 are built in that order. A count of zero does nothing.
    /// </summary>
    internal static unsafe void ConstructWideStrings(GcDMMWideString* pDestination, int numObjects, GcDMMWideString* value)
    {
        if (numObjects != 0)
        {
            // current starts one slot past the end and moves back 12 bytes before each
            // construction, so it never touches memory beyond the last slot.
            GcDMMWideString* current = (GcDMMWideString*)((byte*)pDestination + numObjects * 12);
            do
            {
                numObjects = numObjects - 1;
                current = (GcDMMWideString*)((byte*)current - 12);
                ConstructWideString(current, value);
            } while (numObjects != 0);
        }
    }

    internal static unsafe void DestroyPoints(OdGePoint2d* pObject)
    {
    }

    /// <summary>
    /// If the sum would exceed uint.MaxValue, a negative failure code is returned and ptResult is
    /// left unchanged. Example: 4,000,000,000 + 300,000,000 fails because uint.MaxValue −
    /// 4,000,000,000 is 294,967,295, which is less than 300,000,000.
    /// </summary>
    internal static unsafe int AddUnsigned(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Each trace-category initializer here ignores its name and returns the category unchanged, so
    /// no tracing state is set up.
    /// </summary>
    internal static unsafe ATL.TraceGeneralCategory* InitTraceGeneralCategory(ATL.TraceGeneralCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceComCategory* InitTraceComCategory(ATL.TraceComCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceQICategory* InitTraceQICategory(ATL.TraceQICategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceRegistrarCategory* InitTraceRegistrarCategory(ATL.TraceRegistrarCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceRefcountCategory* InitTraceRefcountCategory(ATL.TraceRefcountCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceWindowingCategory* InitTraceWindowingCategory(ATL.TraceWindowingCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceControlsCategory* InitTraceControlsCategory(ATL.TraceControlsCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceHostingCategory* InitTraceHostingCategory(ATL.TraceHostingCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceDBClientCategory* InitTraceDBClientCategory(ATL.TraceDBClientCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceDBProviderCategory* InitTraceDBProviderCategory(ATL.TraceDBProviderCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceSnapinCategory* InitTraceSnapinCategory(ATL.TraceSnapinCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceNotImplCategory* InitTraceNotImplCategory(ATL.TraceNotImplCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceAllocationCategory* InitTraceAllocationCategory(ATL.TraceAllocationCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceExceptionCategory* InitTraceExceptionCategory(ATL.TraceExceptionCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceTimeCategory* InitTraceTimeCategory(ATL.TraceTimeCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceCacheCategory* InitTraceCacheCategory(ATL.TraceCacheCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceStencilCategory* InitTraceStencilCategory(ATL.TraceStencilCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceStringCategory* InitTraceStringCategory(ATL.TraceStringCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceMapCategory* InitTraceMapCategory(ATL.TraceMapCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceUtilCategory* InitTraceUtilCategory(ATL.TraceUtilCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceSecurityCategory* InitTraceSecurityCategory(ATL.TraceSecurityCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceSyncCategory* InitTraceSyncCategory(ATL.TraceSyncCategory* category, char* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.TraceISAPICategory* InitTraceISAPICategory(ATL.TraceISAPICategory* category, char* pszCategoryName)
    {
        return category;
    }

    /// <summary>
    /// Same check and result codes as AddUnsigned.
    /// </summary>
    internal static unsafe int AddUnsignedValues(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Checks for overflow when tRight is positive. For tLeft = int.MaxValue − 1 and tRight = 2,
    /// int.MaxValue − 2 is below tLeft, so the failure code is returned and ptResult is not
    /// written.
    /// </summary>
    internal static unsafe int AddSigned(int* ptResult, int tLeft, int tRight)
    {
        if (tRight > 0 && int.MaxValue - tRight < tLeft)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Destruction is the same as RemoveAllChars and leaves the array empty.
    /// </summary>
    internal static unsafe void DestroyCharArray(ATL.CharSimpleArray* array)
    {
        RemoveAllChars(array);
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to work.
    /// Example: n = 13, nAlign = 8 gives (8 + 13 − 1) &amp; ~7 = 20 &amp; ~7 = 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        return (int)nAlign + n - 1 & ~((int)nAlign - 1);
    }

    /// <summary>
    /// The native COleDropTarget handler runs first. Then the managed DropTarget, found through the
    /// GCHandle root at offset 56, receives OnDragLeave.
    /// </summary>
    internal static unsafe void DropTargetOnDragLeave(OleDropTargetImpl* dropTarget, CWnd* pWnd)
    {
        OleDropTargetOnDragLeave((COleDropTarget*)dropTarget, pWnd);
        GetDropTarget((DropTargetRoot*)((byte*)dropTarget + 56)).OnDragLeave();
    }

    /// <summary>
    /// Turns the int in the root back into a GCHandle and casts its target; a handle with no target
    /// yields null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe DropTarget GetDropTarget(DropTargetRoot* root)
    {
        return (DropTarget)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
    }

    /// <summary>
    /// Points the handle already in root at whatever r's handle refers to. No new handle is
    /// allocated, and both roots then refer to the same managed object.
    /// </summary>
    internal static unsafe DropTargetRoot* AssignDropTargetRoot(DropTargetRoot* root, DropTargetRoot* r)
    {
        DropTarget target = ResolveDropTarget(r);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Target = target;
        return root;
    }

    /// <summary>
    /// Allocates a fresh handle with no target and stores it as an int; AssignDropTargetRoot can
    /// later point it at an object.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DropTargetRoot* InitDropTargetRoot(DropTargetRoot* root)
    {
        *(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
        return root;
    }

    /// <summary>
    /// Same lookup as GetDropTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe DropTarget ResolveDropTarget(DropTargetRoot* root)
    {
        return (DropTarget)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
    }

    /// <summary>
    /// True when the interface pointer is set.
    /// </summary>
    internal static unsafe bool HasDocument(IXMLDOMDocumentPtr* pointer)
    {
        return *(int*)pointer != 0;
    }

    /// <summary>
    /// Unlike HasDocument, this raises through _com_issue_error when the pointer is null instead of
    /// returning null. The attribute-map, node-list and node getters below do the same.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMDocument* GetDocument(IXMLDOMDocumentPtr* pointer)
    {
        uint document = (uint)(*(int*)pointer);
        if (document == 0u)
        {
            _com_issue_error(-2147467261);
        }
        return (MSXML2.IXMLDOMDocument*)document;
    }

    internal static unsafe bool HasElement(IXMLDOMElementPtr* pointer)
    {
        return *(int*)pointer != 0;
    }

    /// <summary>
    /// Returns the element pointer without the null check the document getter makes, so a null
    /// pointer comes back as null.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMElement* GetElement(IXMLDOMElementPtr* pointer)
    {
        return (MSXML2.IXMLDOMElement*)*(int*)pointer;
    }

    internal static unsafe bool HasAttributeMap(IXMLDOMNamedNodeMapPtr* pointer)
    {
        return *(int*)pointer != 0;
    }

    internal static unsafe MSXML2.IXMLDOMNamedNodeMap* GetAttributeMap(IXMLDOMNamedNodeMapPtr* pointer)
    {
        uint map = (uint)(*(int*)pointer);
        if (map == 0u)
        {
            _com_issue_error(-2147467261);
        }
        return (MSXML2.IXMLDOMNamedNodeMap*)map;
    }

    internal static unsafe bool HasNodeList(IXMLDOMNodeListPtr* pointer)
    {
        return *(int*)pointer != 0;
    }

    internal static unsafe MSXML2.IXMLDOMNodeList* GetNodeList(IXMLDOMNodeListPtr* pointer)
    {
        uint list = (uint)(*(int*)pointer);
        if (list == 0u)
        {
            _com_issue_error(-2147467261);
        }
        return (MSXML2.IXMLDOMNodeList*)list;
    }

    internal static unsafe bool HasNode(IXMLDOMNodePtr* pointer)
    {
        return *(int*)pointer != 0;
    }

    internal static unsafe MSXML2.IXMLDOMNode* GetNode(IXMLDOMNodePtr* pointer)
    {
        uint node = (uint)(*(int*)pointer);
        if (node == 0u)
        {
            _com_issue_error(-2147467261);
        }
        return (MSXML2.IXMLDOMNode*)node;
    }

    /// <summary>
    /// Unchecked raw read of the node pointer, unlike GetNode.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMNode* GetNodePointer(IXMLDOMNodePtr* pointer)
    {
        return (MSXML2.IXMLDOMNode*)*(int*)pointer;
    }

    /// <summary>
    /// The field starts null before QueryNodeInterface fills it from p. One particular failure code
    /// is accepted without raising, and any other failure raises.
    /// </summary>
    internal static unsafe IXMLDOMNodePtr* InitNodePtr(IXMLDOMNodePtr* pointer, IUnknown* p)
    {
        *(int*)pointer = 0;
        int hr = QueryNodeInterface(pointer, p);
        if (hr < 0 && hr != -2147467262)
        {
            _com_issue_error(hr);
        }
        return pointer;
    }

    /// <summary>
    /// Only 0 is accepted as the null argument, and any other value raises. Returns true when the
    /// node pointer is set.
    /// </summary>
    internal static unsafe bool NodeNotEqualsNull(IXMLDOMNodePtr* pointer, int nullValue)
    {
        if (nullValue != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)pointer != 0;
    }

    /// <summary>
    /// Mirror of NodeNotEqualsNull, returning true when the pointer is null.
    /// </summary>
    internal static unsafe bool NodeEqualsNull(IXMLDOMNodePtr* pointer, int nullValue)
    {
        if (nullValue != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)pointer == 0;
    }

    /// <summary>
    /// With fCopy, the source is copied through VariantCopy and left intact. Without it, the
    /// 16-byte VARIANT is moved bitwise and the source type is set to 0 (VT_EMPTY). Only the
    /// destination then owns the contents, so clearing the source later releases nothing.
    /// </summary>
    internal static unsafe _variant_t* InitVariant(_variant_t* variant, tagVARIANT* varSrc, bool fCopy)
    {
        if (fCopy)
        {
            VariantInit((tagVARIANT*)variant);
            int hr = VariantCopy((tagVARIANT*)variant, varSrc);
            if (hr < 0)
            {
                _com_issue_error(hr);
            }
        }
        else
        {
            MemCopy((void*)variant, 16u, (void*)varSrc, 16u);
            *(short*)varSrc = 0;
        }
        return variant;
    }

    /// <summary>
    /// Produces an empty variant.
    /// </summary>
    internal static unsafe _variant_t* InitVariant(_variant_t* variant)
    {
        VariantInit((tagVARIANT*)variant);
        return variant;
    }

    /// <summary>
    /// Releases whatever the variant holds through VariantClear.
    /// </summary>
    internal static unsafe void ClearVariant(_variant_t* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }

    /// <summary>
    /// A null pSrc means converting in place. The call is skipped only when converting in place and
    /// the type field (the first ushort) already equals vartype; a separate source is always
    /// converted.
    /// </summary>
    internal static unsafe void ChangeVariantType(_variant_t* variant, ushort vartype, _variant_t* pSrc)
    {
        if (pSrc == null)
        {
            pSrc = variant;
        }
        if (variant != pSrc || vartype != *(ushort*)variant)
        {
            int hr = VariantChangeType((tagVARIANT*)variant, (tagVARIANT*)pSrc, 0, vartype);
            if (hr < 0)
            {
                _com_issue_error(hr);
            }
        }
    }

    /// <summary>
    /// Data_t holds the wide string at 0, a narrow copy at 4 that FreeBstrData frees, and a count
    /// at 8 that starts at 1. With fCopy, the string is duplicated by byte length so embedded nulls
    /// survive; otherwise the given pointer is adopted and later freed with the data.
    /// </summary>
    internal static unsafe _bstr_t.Data_t* InitBstrData(_bstr_t.Data_t* data, char* bstr, bool fCopy)
    {
        *(int*)((byte*)data + 4) = 0;
        *(int*)((byte*)data + 8) = 1;
        if (fCopy && bstr != null)
        {
            char* copy = SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
            *(int*)data = (int)copy;
            // The null pointer is stored before raising, so the structure stays consistent while
            // the failure propagates.
            if (copy == null)
            {
                _com_issue_error(-2147024882);
            }
        }
        else
        {
            *(int*)data = (int)bstr;
        }
        return data;
    }

    internal static unsafe _bstr_t* InitBstr(_bstr_t* str, char* bstr, bool fCopy)
    {
        _bstr_t.Data_t* result;
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        bool constructed = false;
        try
        {
            if (data != null)
            {
                result = InitBstrData(data, bstr, fCopy);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)data, 12u);
            }
        }
        *(int*)str = (int)result;
        if (result == null)
        {
            _com_issue_error(-2147024882);
        }
        return str;
    }

    /// <summary>
    /// A null string counts as length 0.
    /// </summary>
    internal static unsafe uint GetBstrLength(_bstr_t.Data_t* data)
    {
        uint bstr = (uint)(*(int*)data);
        uint length;
        if (bstr != 0u)
        {
            length = SysStringLen(bstr);
        }
        else
        {
            length = 0u;
        }
        return length;
    }

    /// <summary>
    /// Compares 16-bit units over the shorter length, and the first difference decides the sign.
    /// When all shared units match, the shorter string is smaller. Example: "ab" against "abc"
    /// returns −1, and "ab" against "ac" returns 'b' − 'c' = −1.
    /// </summary>
    internal static unsafe int CompareBstrData(_bstr_t.Data_t* data, _bstr_t.Data_t* str)
    {
        uint length = SysStringLen(*(int*)data);
        uint otherLength = SysStringLen(*(int*)str);
        uint count = length <= otherLength ? length : otherLength;
        char* left = (char*)*(int*)data;
        char* right = (char*)*(int*)str;
        while (count > 0u)
        {
            count = count - 1u;
            ushort leftChar = *(ushort*)left;
            ushort rightChar = *(ushort*)right;
            left++;
            right++;
            if (leftChar != rightChar)
            {
                return leftChar - rightChar;
            }
        }
        if (length < otherLength)
        {
            return -1;
        }
        return length != otherLength ? 1 : 0;
    }

    /// <summary>
    /// Two strings are equal when CompareBstr returns 0.
    /// </summary>
    internal static unsafe bool BstrEquals(_bstr_t* left, _bstr_t* str)
    {
        return CompareBstr(left, str) == 0;
    }

    /// <summary>
    /// Unlike the fCopy overload, the string is always copied with SysAllocString. A null result
    /// raises only when s was not null, so a null s gives a null string without error.
    /// </summary>
    internal static unsafe _bstr_t.Data_t* InitBstrData(_bstr_t.Data_t* data, char* s)
    {
        *(int*)((byte*)data + 4) = 0;
        *(int*)((byte*)data + 8) = 1;
        char* copy = SysAllocString(s);
        *(int*)data = (int)copy;
        if (copy == null && s != null)
        {
            _com_issue_error(-2147024882);
        }
        return data;
    }

    /// <summary>
    /// Same allocate, construct and free-on-throw pattern as the other InitBstr overload.
    /// </summary>
    internal static unsafe _bstr_t* InitBstr(_bstr_t* str, char* s)
    {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        bool constructed = false;
        _bstr_t.Data_t* result;
        try
        {
            if (data != null)
            {
                result = InitBstrData(data, s);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)data, 12u);
            }
        }
        *(int*)str = (int)result;
        if (result == null)
        {
            _com_issue_error(-2147024882);
        }
        return str;
    }

    /// <summary>
    /// Frees the wide string and the narrow copy separately and zeroes each slot, so a second call
    /// finds nothing to free.
    /// </summary>
    internal static unsafe void FreeBstrData(_bstr_t.Data_t* data)
    {
        uint narrow;
        uint wide = (uint)(*(int*)data);
        if (wide != 0u)
        {
            SysFreeString(wide);
            *(int*)data = 0;
        }
        narrow = (uint)(*(int*)((byte*)data + 4));
        if (narrow != 0u)
        {
            DeleteCharArray(narrow);
            *(int*)((byte*)data + 4) = 0;
        }
    }

    internal static unsafe void DestroyBstrData(_bstr_t.Data_t* data)
    {
        FreeBstrData(data);
    }

    /// <summary>
    /// Bit 0 of flags decides whether the 12-byte block itself is freed after its strings; in both
    /// cases the original pointer is returned.
    /// </summary>
    internal static unsafe void* DeleteBstrData(_bstr_t.Data_t* data, uint flags)
    {
        FreeBstrData(data);
        if ((flags & 1u) != 0u)
        {
            delete((void*)data, 12u);
        }
        return (void*)data;
    }

    /// <summary>
    /// Releases the shared data and nulls the field; nothing happens when the field is already
    /// null.
    /// </summary>
    internal static unsafe void ReleaseBstr(_bstr_t* str)
    {
        uint data = (uint)(*(int*)str);
        if (data != 0u)
        {
            ReleaseBstrData(data);
            *(int*)str = 0;
        }
    }

    /// <summary>
    /// Same behavior as ReleaseBstr.
    /// </summary>
    internal static unsafe void FreeBstr(_bstr_t* str)
    {
        uint data = (uint)(*(int*)str);
        if (data != 0u)
        {
            ReleaseBstrData(data);
            *(int*)str = 0;
        }
    }

    /// <summary>
    /// The wide-string pointer is the first field, so the data address also serves as its address.
    /// </summary>
    internal static unsafe char** GetBstrDataPointer(_bstr_t.Data_t* data)
    {
        return (char**)data;
    }

    /// <summary>
    /// The managed PaletteSet is found through the GCHandle root at offset 984, the load is
    /// reported to it, and 1 is returned. The native base load runs only through
    /// LoadPaletteSetBase.
    /// </summary>
    internal static unsafe int OnLoadPaletteSet(GcMgPaletteSet* paletteSet, IUnknown* pUnk)
    {
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireLoad(pUnk);
        return 1;
    }

    /// <summary>
    /// Save is reported to the managed object in the same way, and 1 is returned.
    /// </summary>
    internal static unsafe int OnSavePaletteSet(GcMgPaletteSet* paletteSet, IUnknown* pUnk)
    {
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireSave(pUnk);
        return 1;
    }

    /// <summary>
    /// Calls the native base load directly, with no managed event.
    /// </summary>
    internal static unsafe int LoadPaletteSetBase(GcMgPaletteSet* paletteSet, IUnknown* pUnk)
    {
        return PaletteSetLoad((CGdUiPaletteSet*)paletteSet, pUnk);
    }

    internal static unsafe int SavePaletteSetBase(GcMgPaletteSet* paletteSet, IUnknown* pUnk)
    {
        return PaletteSetSave((CGdUiPaletteSet*)paletteSet, pUnk);
    }

    /// <summary>
    /// Forwards both the activated and the deactivated palette to the managed object.
    /// </summary>
    internal static unsafe void OnPaletteActivated(GcMgPaletteSet* paletteSet, CGdUiPalette* pActivated, CGdUiPalette* pDeactivated)
    {
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FirePaletteActivated(pActivated, pDeactivated);
    }

    /// <summary>
    /// The native base adds its items first. The managed handlers then receive two new, empty lists
    /// for items and ids along with the hit flags, and 1 is returned regardless of what they add.
    /// </summary>
    internal static unsafe int OnAddContextMenuItems(GcMgPaletteSet* paletteSet, CMenu* pMenu, int nHitFlag, int nRightClkTab)
    {
        PaletteSetAddContextMenuItems((CGdUiPaletteSet*)paletteSet, pMenu, nHitFlag, nRightClkTab);
        List<int> menuIds;
        List<MenuItem> menuItems = new List<MenuItem>();
        menuIds = new List<int>();
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireAddContextMenuItems(menuItems, menuIds, nHitFlag, nRightClkTab);
        return 1;
    }

    /// <summary>
    /// The native show handler runs first; a zero bShow maps to Hide and any other value to Show.
    /// </summary>
    internal static unsafe void OnShowPaletteSet(GcMgPaletteSet* paletteSet, int bShow, uint nStatus)
    {
        WndOnShowWindow((CWnd*)paletteSet);
        StateEventIndex state = bShow == 0 ? StateEventIndex.Hide : StateEventIndex.Show;
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireStateChange(state);
    }

    /// <summary>
    /// Runs the native resize, then redraws the window whose handle is the int at offset 32, then
    /// raises the managed size event with the new width and height.
    /// </summary>
    internal static unsafe void OnSizePaletteSet(GcMgPaletteSet* paletteSet, uint nType, int cx, int cy)
    {
        PaletteSetOnSize((CGdUiPaletteSet*)paletteSet, nType, cx, cy);
        RedrawWindow(*(int*)((byte*)paletteSet + 32), 0, 0, 323u);
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireSizeChange(cx, cy);
    }

    /// <summary>
    /// After the native handler, the managed Moved event receives the WINDOWPOS x and y, the ints
    /// at offsets 8 and 12.
    /// </summary>
    internal static unsafe void OnWindowPosChanged(GcMgPaletteSet* paletteSet, tagWINDOWPOS* lpwndpos)
    {
        DockBarOnWindowPosChanged((CGdUiDockControlBar*)paletteSet, lpwndpos);
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireMoved(*(int*)((byte*)lpwndpos + 8), *(int*)((byte*)lpwndpos + 12));
    }

    /// <summary>
    /// The managed destroy event fires before the native pane is destroyed, so handlers run while
    /// the window still exists.
    /// </summary>
    internal static unsafe void OnDestroyPaletteSet(GcMgPaletteSet* paletteSet)
    {
        GetPaletteSet((PaletteSetRoot*)((byte*)paletteSet + 984)).FireDestroy();
        DockablePaneOnDestroy((CDockablePane*)paletteSet);
    }

    /// <summary>
    /// Returns the class's static message map; the instance is not used.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetPaletteSetMessageMap(GcMgPaletteSet* paletteSet)
    {
        return GetThisPaletteSetMessageMap();
    }

    /// <summary>
    /// Palettes always accept focus.
    /// </summary>
    internal static unsafe bool CanPaletteFocus(GcMgPalette* palette)
    {
        return true;
    }

    internal static unsafe AFX_MSGMAP* GetPaletteMessageMap(GcMgPalette* palette)
    {
        return GetThisPaletteMessageMap();
    }

    /// <summary>
    /// Delegates to the base palette's destruction.
    /// </summary>
    internal static unsafe void DestroyPalette(GcMgPalette* palette)
    {
        PaletteBaseDestroy((CGdUiPalette*)palette);
    }

    /// <summary>
    /// Unwraps the GCHandle stored in the root's first int and casts its target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PaletteSet GetPaletteSet(PaletteSetRoot* root)
    {
        return (PaletteSet)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the root so it no longer refers to the freed handle; the root
    /// must hold a live handle on entry.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePaletteSetRoot(PaletteSetRoot* root)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Copying a root allocates a new handle to the same managed object, so each root owns its own
    /// handle and must be freed separately.
    /// </summary>
    internal static unsafe PaletteSetRoot* InitPaletteSetRoot(PaletteSetRoot* root, PaletteSetRoot* r)
    {
        GCHandle source = GCHandle.FromIntPtr(new IntPtr(*(int*)r));
        *(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(source.Target)).ToInt32();
        return root;
    }

    /// <summary>
    /// Wraps t in a new handle, which keeps t reachable until FreePaletteSetRoot frees it.
    /// </summary>
    internal static unsafe PaletteSetRoot* InitPaletteSetRoot(PaletteSetRoot* root, PaletteSet t)
    {
        *(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
        return root;
    }

    /// <summary>
    /// Produces an empty document pointer, for which HasDocument reports false.
    /// </summary>
    internal static unsafe IXMLDOMDocumentPtr* InitDocumentPtr(IXMLDOMDocumentPtr* pointer)
    {
        *(int*)pointer = 0;
        return pointer;
    }
}
