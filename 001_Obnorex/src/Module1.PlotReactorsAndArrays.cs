/*
 * Native-memory helpers for the plotting layer: reference-counted array buffers of plot data
 * entries, string pointers, plot configuration records, integers, plot properties and wide
 * strings, plus handlers that turn native plot reactor notifications into managed events. Each
 * array object is one 32-bit word pointing at element data that starts 16 bytes into a buffer.
 * That buffer's header holds a count raised by the AddRef helpers, a grow step at offset 4, a
 * count at offset 8 and the logical length at offset 12. Element accessors call a CopyIfReferenced
 * helper before handing out a pointer, and the CopyBuffer methods allocate a new buffer, copy the
 * surviving elements and release the old one. The reactor handlers wrap the native pointers in
 * managed event arguments and raise them through a newly created PlotReactorManager.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.PlottingServices;

internal partial class Module1
{
    /// <summary>
    /// Releases the buffer behind the array, found 16 bytes before the stored data pointer. Only
    /// when bit 0 of flags is set is the 4-byte array object itself freed. The pointer is returned
    /// either way, so with flags 0 the caller still owns the object's storage.
    /// </summary>
    internal static unsafe void* DsdEntryArrayScalarDelete(OdGcPlDSDEntryArray* array, uint flags)
    {
        DsdEntryArrayBufferRelease((OdGcPlDSDEntryArray.Buffer*)(*(int*)array - 16));
        if ((flags & 1u) != 0u)
        {
            delete((void*)array, 4u);
        }
        return (void*)array;
    }

    /// <summary>
    /// Runs DsdEntryArrayCopyIfReferenced first, so the data word is read only after that call may
    /// have replaced it. Entries are 8 bytes, so index 3 gives data + 24. The index is not
    /// range-checked.
    /// </summary>
    internal static unsafe GcPlDSDEntry* DsdEntryArrayAt(OdGcPlDSDEntryArray* a, int index)
    {
        DsdEntryArrayCopyIfReferenced(a);
        return (GcPlDSDEntry*)(index * 8 + *(int*)a);
    }

    /// <summary>
    /// Erases the whole range from begin to end, which leaves the array empty but keeps its buffer.
    /// </summary>
    internal static unsafe void DsdEntryArrayClear(OdGcPlDSDEntryArray* array)
    {
        GcPlDSDEntry* end = DsdEntryArrayEndNonConst(array);
        DsdEntryArrayErase(array, DsdEntryArrayBeginNonConst(array), end);
    }

    internal static unsafe GcPlDSDEntry* DsdEntryArrayEnd(OdGcPlDSDEntryArray* a) => DsdEntryArrayEndNonConst(a);

    internal static unsafe GcPlDSDEntry* DsdEntryArrayBegin(OdGcPlDSDEntryArray* a) => DsdEntryArrayBeginNonConst(a);

    /// <summary>
    /// Initialises numObjects 8-byte entries in place, working from the last slot down to the
    /// first. With numObjects 3, it starts at pDestination + 24 and initialises +16, +8 and +0 in
    /// that order. Zero does nothing.
    /// </summary>
    internal static unsafe void DefaultConstructDsdEntries(GcPlDSDEntry* pDestination, int numObjects)
    {
        if (numObjects != 0)
        {
            GcPlDSDEntry* current = (GcPlDSDEntry*)(numObjects * 8 + (nint)pDestination);
            do
            {
                numObjects--;
                current = (GcPlDSDEntry*)((nint)current - 8);
                InitDsdEntry(current);
            }
            while (numObjects != 0);
        }
    }

    /// <summary>
    /// Changes only the logical length through the set-length helper and returns the same array
    /// pointer, so calls can be chained.
    /// </summary>
    internal static unsafe OdGcPlDSDEntryArray* DsdEntryArrayResize(OdGcPlDSDEntryArray* a, int logLength)
    {
        DsdEntryArraySetLogicalLength(a, logLength);
        return a;
    }

    /// <summary>
    /// Returns the stored data pointer as is, with no copy-on-reference step, so it suits read-only
    /// use.
    /// </summary>
    internal static unsafe GcPlDSDEntry* DsdEntryArrayData(OdGcPlDSDEntryArray* a) => (GcPlDSDEntry*)(*(int*)a);

    /// <summary>
    /// Runs only the 2D entity base destructor on the block and does not free its storage.
    /// </summary>
    internal static unsafe void DestructBoundBlock2d(OdGeBoundBlock2d* a)
    {
        DestructGeEntity2d((OdGeEntity2d*)a);
    }

    /// <summary>
    /// Releases the buffer found 16 bytes before the data pointer but leaves the array object's own
    /// memory alone, unlike the scalar-delete variants.
    /// </summary>
    internal static unsafe void StringPointerArrayDestroy(OdCharPtrArray* a)
    {
        StringPointerArrayBufferRelease((OdCharPtrArray.Buffer*)(*(int*)a - 16));
    }

    /// <summary>
    /// Elements are 4-byte string pointers, so index 5 resolves to data + 20, after the
    /// copy-if-referenced step has run.
    /// </summary>
    internal static unsafe char** StringPointerArrayAt(OdCharPtrArray* a, int index)
    {
        StringPointerArrayCopyIfReferenced(a);
        return (char**)(index * 4 + *(int*)a);
    }

    /// <summary>
    /// Adds one to the first header word of the buffer. This is a plain increment with no
    /// interlocked operation.
    /// </summary>
    internal static unsafe void StringPointerArrayBufferAddRef(OdCharPtrArray.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    /// <summary>
    /// Element data starts right after the 16-byte header.
    /// </summary>
    internal static unsafe char** StringPointerArrayBufferData(OdCharPtrArray.Buffer* a) => (char**)((nint)a + 16);

    internal static unsafe OdCharPtrArray.Buffer* StringPointerArrayBuffer(OdCharPtrArray* a) => (OdCharPtrArray.Buffer*)(*(int*)a - 16);

    /// <summary>
    /// Reallocates the string-pointer buffer so that it can hold len elements. When force_size is
    /// set, capacity is exactly len. Otherwise it is chosen from the grow step stored at header
    /// offset 4. The first min(old length, len) pointers are copied, the new buffer's length is
    /// set, the array is repointed at the new data and only then is the old buffer released.
    /// </summary>
    internal static unsafe void StringPointerArrayCopyBuffer(OdCharPtrArray* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        OdCharPtrArray.Buffer* oldBuffer = (OdCharPtrArray.Buffer*)(*(int*)a - 16);
        // A positive grow step rounds capacity in fixed chunks. A zero or negative one is treated
        // as a percentage of the current length.
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                // Case 1 (len is above the offset-8 count and above the step): capacity is
                // doubled. Example with growBy 8, len 20, count 16: 40, then (40-1)/8*8 = 32. Case
                // 2: len 9, count 16 gives 9+8=17, then 16/8*8 = 16.
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                // The percentage path works from the logical length at offset 12. With length 10
                // and growBy -50, it gives 10*-50/-100+10 = 15, and the result is then raised to
                // len if len is larger.
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        char** source;
        int remaining;
        int copyLength;
        OdCharPtrArray.Buffer* newBuffer = StringPointerArrayBufferAllocate(physicalLength, growBy);
        // Copying never exceeds either the old length or len, so shrinking drops the tail.
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (char**)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            // This is the distance from old data to new data, so adding it to a source slot gives
            // the matching destination slot.
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                *(int*)(offset + (nint)source) = *(int*)source;
                source = (char**)((nint)source + 4);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        // The old buffer is released only after its contents have been copied out.
        StringPointerArrayBufferRelease(oldBuffer);
    }

    internal static unsafe void DestroyStringPointers(char** objects, int numObjects)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringPointersUseRealloc() => false;

    internal static unsafe void DestroyStringPointers(char** pObject)
    {
    }

    /// <summary>
    /// Copies numObjects 4-byte pointer values forward, from the first to the last. Only the
    /// pointers are copied and the strings they point at are not duplicated. Zero does nothing.
    /// </summary>
    internal static unsafe void CopyStringPointers(char** pDestination, char** pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                *(int*)(offset + (nint)pSource) = *(int*)pSource;
                pSource = (char**)((nint)pSource + 4);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void CopyStringPointer(char** pObject, char** value)
    {
        *(int*)pObject = *(int*)value;
    }

    /// <summary>
    /// Sets both 8-byte double coordinates to zero and returns the same pointer.
    /// </summary>
    internal static unsafe OdGePoint2d* InitPoint2d(OdGePoint2d* a)
    {
        *(double*)a = 0d;
        *(double*)((nint)a + 8) = 0d;
        return a;
    }

    /// <summary>
    /// Same pattern as the entry-array delete: release the data buffer, free the 4-byte object only
    /// if bit 0 of flags is set, and return the pointer.
    /// </summary>
    internal static unsafe void* PlotConfigInfoArrayScalarDelete(OdGcPlPlotConfigInfoArray* array, uint flags)
    {
        PlotConfigInfoArrayBufferRelease((OdGcPlPlotConfigInfoArray.Buffer*)(*(int*)array - 16));
        if ((flags & 1u) != 0u)
        {
            delete((void*)array, 4u);
        }
        return (void*)array;
    }

    internal static unsafe void PlotConfigInfoArrayDestroy(OdGcPlPlotConfigInfoArray* a)
    {
        PlotConfigInfoArrayBufferRelease((OdGcPlPlotConfigInfoArray.Buffer*)(*(int*)a - 16));
    }

    /// <summary>
    /// Configuration records are 8 bytes each, so index 2 maps to data + 16, after the
    /// copy-if-referenced step.
    /// </summary>
    internal static unsafe GcPlPlotConfigInfo* PlotConfigInfoArrayAt(OdGcPlPlotConfigInfoArray* a, int index)
    {
        PlotConfigInfoArrayCopyIfReferenced(a);
        return (GcPlPlotConfigInfo*)(index * 8 + *(int*)a);
    }

    internal static unsafe void PlotConfigInfoArrayBufferAddRef(OdGcPlPlotConfigInfoArray.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe GcPlPlotConfigInfo* PlotConfigInfoArrayBufferData(OdGcPlPlotConfigInfoArray.Buffer* a) => (GcPlPlotConfigInfo*)((nint)a + 16);

    internal static unsafe OdGcPlPlotConfigInfoArray.Buffer* PlotConfigInfoArrayBuffer(OdGcPlPlotConfigInfoArray* a) => (OdGcPlPlotConfigInfoArray.Buffer*)(*(int*)a - 16);

    /// <summary>
    /// Same capacity rules as the string-pointer version. Here each kept record is built in the new
    /// buffer with InitPlotConfigInfo from its old counterpart, instead of a raw word copy, before
    /// the old buffer is released.
    /// </summary>
    internal static unsafe void PlotConfigInfoArrayCopyBuffer(OdGcPlPlotConfigInfoArray* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        OdGcPlPlotConfigInfoArray.Buffer* oldBuffer = (OdGcPlPlotConfigInfoArray.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        GcPlPlotConfigInfo* source;
        int remaining;
        int copyLength;
        OdGcPlPlotConfigInfoArray.Buffer* newBuffer = PlotConfigInfoArrayBufferAllocate(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (GcPlPlotConfigInfo*)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                // Builds the destination record at the matching slot of the new buffer from the
                // source record.
                InitPlotConfigInfo((GcPlPlotConfigInfo*)(offset + (nint)source), source);
                source = (GcPlPlotConfigInfo*)((nint)source + 8);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        PlotConfigInfoArrayBufferRelease(oldBuffer);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PlotConfigInfosUseRealloc() => false;

    /// <summary>
    /// Builds numObjects 8-byte records at pDestination from the matching source records, from the
    /// first to the last.
    /// </summary>
    internal static unsafe void ConstructPlotConfigInfos(GcPlPlotConfigInfo* pDestination, GcPlPlotConfigInfo* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                InitPlotConfigInfo((GcPlPlotConfigInfo*)(offset + (nint)pSource), pSource);
                pSource = (GcPlPlotConfigInfo*)((nint)pSource + 8);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void ConstructPlotConfigInfo(GcPlPlotConfigInfo* pObject, GcPlPlotConfigInfo* value)
    {
        InitPlotConfigInfo(pObject, value);
    }

    /// <summary>
    /// Destroys the factory and frees its 1-byte object only when bit 0 of flags is set, then
    /// returns the pointer.
    /// </summary>
    internal static unsafe void* PlotFactoryScalarDelete(GcPlPlotFactory* factory, uint flags)
    {
        DestructPlotFactory(factory);
        if ((flags & 1u) != 0u)
        {
            delete((void*)factory, 1u);
        }
        return (void*)factory;
    }

    /// <summary>
    /// Reads the raw object pointer held in the smart-pointer word.
    /// </summary>
    internal static unsafe GcPlPlotPageInfo* PlotPageInfoPtrGet(GcPlPlotPageInfoPtr* a) => (GcPlPlotPageInfo*)(*(int*)a);

    /// <summary>
    /// The page-info reference counter sits at offset 8 of the implementation object.
    /// </summary>
    internal static unsafe int PlotPageInfoRefCount(GcPlPlotPageInfoRxImpl* a) => RefCounterValue((OdRefCounter*)((nint)a + 8));

    internal static unsafe void AddRefPlotPageInfo(GcPlPlotPageInfoRxImpl* a)
    {
        IncrementRefCounter((OdRefCounter*)((nint)a + 8));
    }

    /// <summary>
    /// Writes pObject into the holder's single word and returns the holder. The reference count is
    /// not touched here.
    /// </summary>
    internal static unsafe GcPlPlotPageInfoPtr* PlotPageInfoPtrAttach(GcPlPlotPageInfoPtr* holder, GcPlPlotPageInfo* pObject, OdRxObjMod mode)
    {
        *(int*)holder = (int)pObject;
        return holder;
    }

    internal static unsafe void FreePlotPageInfoMemory(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void* AllocPlotPageInfoMemory(uint s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void DestructPlotPageInfoImpl(GcPlPlotPageInfoRxImpl* a)
    {
        DestructPlotPageInfo((GcPlPlotPageInfo*)a);
    }

    internal static unsafe void FreePlotPageInfoObjectMemory(void* p)
    {
        odrxFree(p);
    }

    /// <summary>
    /// Wraps the native progress pointer and casts the native plot type to the managed enum by
    /// numeric value. The event is then raised with a new manager instance as sender. The reactor
    /// pointer is not read.
    /// </summary>
    internal static unsafe void OnBeginPlot(CPlotReactor* a, GcPlPlotProgress* pPlotProgress, GcPlPlotReactor.PlotType type)
    {
        BeginPlotEventArgs arg = new BeginPlotEventArgs(new PlotProgress(new IntPtr((void*)pPlotProgress), false), (PlotType)type);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_BeginPlot(plotReactorManager, arg);
    }

    internal static unsafe void OnBeginDocument(CPlotReactor* a, GcPlPlotInfo* plotInfo, char* pDocname, int nCopies, [MarshalAs(UnmanagedType.U1)] bool bPlotToFile, char* pFilename)
    {
        // new string(char*) reads up to the first null character, and a null pointer yields an
        // empty string, so both names are copied into managed memory before the event is raised.
        string docName = new string(pDocname);
        string fileName = new string(pFilename);
        BeginDocumentEventArgs arg = new BeginDocumentEventArgs(new PlotInfo(new IntPtr((void*)plotInfo), false), docName, nCopies, bPlotToFile, fileName);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_BeginDocument(plotReactorManager, arg);
    }

    internal static unsafe void OnBeginPage(CPlotReactor* a, GcPlPlotPageInfo* pageInfo, GcPlPlotInfo* plotInfo, [MarshalAs(UnmanagedType.U1)] bool bLastPage)
    {
        // The page and plot info are both wrapped around the native pointers and not copied, so
        // handlers see the native objects only for as long as those stay alive.
        PlotInfo info = new PlotInfo(new IntPtr((void*)plotInfo), false);
        BeginPageEventArgs arg = new BeginPageEventArgs(new PlotPageInfo(new IntPtr((void*)pageInfo), false), info, bLastPage);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_BeginPage(plotReactorManager, arg);
    }

    internal static unsafe void OnEndPage(CPlotReactor* a, GcPlPlotProgress.SheetCancelStatus status)
    {
        // The native sheet cancel status is passed on by numeric value as the managed enum.
        EndPageEventArgs arg = new EndPageEventArgs((SheetCancelStatus)status);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_EndPage(plotReactorManager, arg);
    }

    internal static unsafe void OnEndDocument(CPlotReactor* a, GcPlPlotProgress.PlotCancelStatus status)
    {
        // Same pattern for the end of a document, with the plot-level cancel status.
        EndDocumentEventArgs arg = new EndDocumentEventArgs((PlotCancelStatus)status);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_EndDocument(plotReactorManager, arg);
    }

    internal static unsafe void OnEndPlot(CPlotReactor* a, GcPlPlotProgress.PlotCancelStatus status)
    {
        // Same pattern at the end of the whole plot. The manager is created here before the
        // arguments, which changes nothing because both are independent.
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        EndPlotEventArgs arg = new EndPlotEventArgs((PlotCancelStatus)status);
        plotReactorManager.raise_EndPlot(plotReactorManager, arg);
    }

    internal static unsafe void OnPlotCancelled(CPlotReactor* a)
    {
        // Cancellation notifications carry no data, so plain EventArgs are raised.
        EventArgs arg = new EventArgs();
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_PlotCancelled(plotReactorManager, arg);
    }

    internal static unsafe void OnPageCancelled(CPlotReactor* a)
    {
        EventArgs arg = new EventArgs();
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_PageCancelled(plotReactorManager, arg);
    }

    /// <summary>
    /// Hands out the held pointer and clears the holder to zero in one step, without changing the
    /// reference count.
    /// </summary>
    internal static unsafe CPlotReactor* PlotReactorPtrDetach(CPlotReactorPtr* a)
    {
        int result = *(int*)a;
        *(int*)a = 0;
        return (CPlotReactor*)result;
    }

    /// <summary>
    /// The reactor's reference counter sits at offset 4, not at offset 8 as in page info.
    /// </summary>
    internal static unsafe int PlotReactorRefCount(CPlotReactorRxImpl* a) => RefCounterValue((OdRefCounter*)((nint)a + 4));

    internal static unsafe void AddRefPlotReactor(CPlotReactorRxImpl* a)
    {
        IncrementRefCounter((OdRefCounter*)((nint)a + 4));
    }

    internal static unsafe CPlotReactorPtr* PlotReactorPtrAttach(CPlotReactorPtr* holder, CPlotReactor* pObject, OdRxObjMod mode)
    {
        *(int*)holder = (int)pObject;
        return holder;
    }

    internal static unsafe void FreePlotReactorMemory(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void* AllocPlotReactorMemory(uint s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void FreePlotReactorObjectMemory(void* p)
    {
        odrxFree(p);
    }

    /// <summary>
    /// Clears the properties object and frees its 12-byte storage only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* PlotPropertiesScalarDelete(GcDMMEPlotProperties* properties, uint flags)
    {
        ClearPlotProperties(properties);
        if ((flags & 1u) != 0u)
        {
            delete((void*)properties, 12u);
        }
        return (void*)properties;
    }

    internal static unsafe void IntArrayDestroy(OdIntArrayB* a)
    {
        IntArrayBufferRelease((OdIntArrayB.Buffer*)(*(int*)a - 16));
    }

    /// <summary>
    /// Integers are 4 bytes each, so index 7 maps to data + 28 once the copy-if-referenced step has
    /// run.
    /// </summary>
    internal static unsafe int* IntArrayAt(OdIntArrayB* a, int index)
    {
        IntArrayCopyIfReferenced(a);
        return (int*)(index * 4 + *(int*)a);
    }

    internal static unsafe void IntArrayBufferAddRef(OdIntArrayB.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe OdIntArrayB.Buffer* IntArrayBuffer(OdIntArrayB* a) => (OdIntArrayB.Buffer*)(*(int*)a - 16);

    /// <summary>
    /// Returns the data word without the copy-on-reference step.
    /// </summary>
    internal static unsafe int* IntArrayData(OdIntArrayB* a) => (int*)(*(int*)a);

    internal static unsafe int* IntArrayBufferData(OdIntArrayB.Buffer* a) => (int*)((nint)a + 16);

    /// <summary>
    /// Same capacity and copy rules as the other CopyBuffer methods, with elements copied as raw
    /// 32-bit values.
    /// </summary>
    internal static unsafe void IntArrayCopyBuffer(OdIntArrayB* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        OdIntArrayB.Buffer* oldBuffer = (OdIntArrayB.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        int* source;
        int remaining;
        int copyLength;
        OdIntArrayB.Buffer* newBuffer = IntArrayBufferAllocate(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (int*)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                *(int*)(offset + (nint)source) = *source;
                source = (int*)((nint)source + 4);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        IntArrayBufferRelease(oldBuffer);
    }

    internal static unsafe void DestroyInts(int* objects, int numObjects)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IntsUseRealloc() => false;

    internal static unsafe void DestroyInts(int* pObject)
    {
    }

    /// <summary>
    /// Copies numObjects integers from the first to the last. This is safe for overlap only when
    /// the destination lies below the source.
    /// </summary>
    internal static unsafe void CopyInts(int* pDestination, int* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                *(int*)(offset + (nint)pSource) = *pSource;
                pSource = (int*)((nint)pSource + 4);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void CopyInt(int* pObject, int* value)
    {
        *pObject = *value;
    }

    internal static unsafe void ConstructPlotProperty(GcDMMEPlotProperty* pObject)
    {
        InitPlotProperty(pObject);
    }

    /// <summary>
    /// Initialises numObjects 24-byte property records from the last to the first. With 2 records,
    /// it handles pDestination + 24 and then + 0.
    /// </summary>
    internal static unsafe void ConstructPlotPropertyElements(GcDMMEPlotProperty* pDestination, int numObjects)
    {
        if (numObjects != 0)
        {
            GcDMMEPlotProperty* current = (GcDMMEPlotProperty*)(numObjects * 24 + (nint)pDestination);
            do
            {
                numObjects--;
                current = (GcDMMEPlotProperty*)((nint)current - 24);
                InitPlotProperty(current);
            }
            while (numObjects != 0);
        }
    }

    /// <summary>
    /// Sets the logical length through the array helper and returns the same array.
    /// </summary>
    internal static unsafe OdGcDMMEPlotPropertyArray* ResizePlotPropertyArray(OdGcDMMEPlotPropertyArray* a, int logLength)
    {
        PlotPropertyArraySetLogicalLength(a, logLength);
        return a;
    }

    /// <summary>
    /// Assigns numObjects 24-byte records forward with AssignPlotProperty, so each destination must
    /// already be a constructed record.
    /// </summary>
    internal static unsafe void CopyPlotProperties(GcDMMEPlotProperty* pDestination, GcDMMEPlotProperty* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                AssignPlotProperty((GcDMMEPlotProperty*)(offset + (nint)pSource), pSource);
                pSource = (GcDMMEPlotProperty*)((nint)pSource + 24);
            }
            while (numObjects != 0);
        }
    }

    /// <summary>
    /// Handles overlapping ranges. When the destination starts inside the source range, it assigns
    /// from the last record down to the first, so no source record is overwritten before it is
    /// read. For example, source at 0, destination at 24 and three records (72 bytes): 24 is below
    /// 72, so the copy goes backwards.
    /// </summary>
    internal static unsafe void MovePlotProperties(GcDMMEPlotProperty* pDestination, GcDMMEPlotProperty* pSource, int numObjects)
    {
        if ((nuint)(nint)pDestination > (nuint)(nint)pSource)
        {
            uint byteCount = (uint)(numObjects * 24);
            if ((nuint)(nint)pDestination < (nuint)((int)byteCount + (nint)pSource))
            {
                if (numObjects != 0)
                {
                    GcDMMEPlotProperty* target = (GcDMMEPlotProperty*)((int)byteCount + (nint)pDestination);
                    int backOffset = (int)((nint)pSource - (nint)pDestination);
                    do
                    {
                        numObjects--;
                        target = (GcDMMEPlotProperty*)((nint)target - 24);
                        AssignPlotProperty(target, (GcDMMEPlotProperty*)(backOffset + (nint)target));
                    }
                    while (numObjects != 0);
                }
                return;
            }
        }
        // Any other layout, including a destination at or below the source, is copied from the
        // first record forward.
        int remaining = numObjects;
        GcDMMEPlotProperty* source = pSource;
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                remaining--;
                AssignPlotProperty((GcDMMEPlotProperty*)(offset + (nint)source), source);
                source = (GcDMMEPlotProperty*)((nint)source + 24);
            }
            while (remaining != 0);
        }
    }

    internal static unsafe GcDMMEPlotProperty* PlotPropertyArrayData(OdGcDMMEPlotPropertyArray* a) => (GcDMMEPlotProperty*)(*(int*)a);

    internal static unsafe GcDMMEPlotProperty* PlotPropertyArrayEnd(OdGcDMMEPlotPropertyArray* a) => PlotPropertyArrayEndNonConst(a);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PlotPropertiesUseRealloc() => false;

    /// <summary>
    /// A property record keeps owned wide-string pointers at offsets 0, 4, 8, 12 and 16. This
    /// setter replaces the one at offset 0. The old string is freed and the field zeroed before the
    /// new copy is made, and a null name leaves the field at zero.
    /// </summary>
    internal static unsafe void SetPlotPropertyName(GcDMMEPlotProperty* a, char* name)
    {
        uint existing = (uint)(*(int*)a);
        if (existing != 0u)
        {
            OperatorDelete(existing);
            *(int*)a = 0;
        }
        if (name != null)
        {
            // Scans 2-byte characters up to the terminating zero to find the length.
            char* end = name;
            if (*(short*)name != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            // The count includes the terminator. For "abc" the scan covers 6 bytes, so length = 3
            // + 1 = 4 and byteCount = 8.
            uint length = (uint)(int)(((nint)end - (nint)name >> 1) + 1);
            // If doubling the length could overflow, the byte count is pinned at uint.MaxValue.
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = OperatorNew(byteCount);
            *(int*)a = (int)buffer;
            // wcscpy_s receives the character count including the terminator as the destination
            // size, which is exactly what was allocated.
            wcscpy_s((char*)buffer, length, name);
        }
        else
        {
            *(int*)a = 0;
        }
    }

    /// <summary>
    /// Same replace-and-copy steps as the name setter, for the field at offset 4.
    /// </summary>
    internal static unsafe void SetPlotPropertyValue(GcDMMEPlotProperty* a, char* value)
    {
        uint existing = (uint)(*(int*)((nint)a + 4));
        if (existing != 0u)
        {
            OperatorDelete(existing);
            *(int*)((nint)a + 4) = 0;
        }
        if (value != null)
        {
            char* end = value;
            if (*(short*)value != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)value >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = OperatorNew(byteCount);
            *(int*)((nint)a + 4) = (int)buffer;
            wcscpy_s((char*)buffer, length, value);
        }
        else
        {
            *(int*)((nint)a + 4) = 0;
        }
    }

    /// <summary>
    /// Same replace-and-copy steps, for the field at offset 8.
    /// </summary>
    internal static unsafe void SetPlotPropertyType(GcDMMEPlotProperty* a, char* type)
    {
        uint existing = (uint)(*(int*)((nint)a + 8));
        if (existing != 0u)
        {
            OperatorDelete(existing);
            *(int*)((nint)a + 8) = 0;
        }
        if (type != null)
        {
            char* end = type;
            if (*(short*)type != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)type >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = OperatorNew(byteCount);
            *(int*)((nint)a + 8) = (int)buffer;
            wcscpy_s((char*)buffer, length, type);
        }
        else
        {
            *(int*)((nint)a + 8) = 0;
        }
    }

    /// <summary>
    /// Same replace-and-copy steps, for the field at offset 12.
    /// </summary>
    internal static unsafe void SetPlotPropertyUnits(GcDMMEPlotProperty* a, char* units)
    {
        uint existing = (uint)(*(int*)((nint)a + 12));
        if (existing != 0u)
        {
            OperatorDelete(existing);
            *(int*)((nint)a + 12) = 0;
        }
        if (units != null)
        {
            char* end = units;
            if (*(short*)units != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)units >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = OperatorNew(byteCount);
            *(int*)((nint)a + 12) = (int)buffer;
            wcscpy_s((char*)buffer, length, units);
        }
        else
        {
            *(int*)((nint)a + 12) = 0;
        }
    }

    /// <summary>
    /// Same replace-and-copy steps, for the field at offset 16, the last string field of the
    /// 24-byte record.
    /// </summary>
    internal static unsafe void SetPlotPropertyCategory(GcDMMEPlotProperty* a, char* category)
    {
        uint existing = (uint)(*(int*)((nint)a + 16));
        if (existing != 0u)
        {
            OperatorDelete(existing);
            *(int*)((nint)a + 16) = 0;
        }
        if (category != null)
        {
            char* end = category;
            if (*(short*)category != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)category >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = OperatorNew(byteCount);
            *(int*)((nint)a + 16) = (int)buffer;
            wcscpy_s((char*)buffer, length, category);
        }
        else
        {
            *(int*)((nint)a + 16) = 0;
        }
    }

    internal static unsafe void AddRefXmlAttributeBuffer(OdGcDMMXMLAttributeArray.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    /// <summary>
    /// Copy-constructs one property record from value through InitPlotProperty.
    /// </summary>
    internal static unsafe void ConstructPlotProperty(GcDMMEPlotProperty* pObject, GcDMMEPlotProperty* value)
    {
        InitPlotProperty(pObject, value);
    }

    /// <summary>
    /// Copy-constructs numObjects records into raw memory from the first to the last, unlike
    /// CopyPlotProperties, which assigns into existing records.
    /// </summary>
    internal static unsafe void ConstructPlotPropertyElements(GcDMMEPlotProperty* pDestination, GcDMMEPlotProperty* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                InitPlotProperty((GcDMMEPlotProperty*)(offset + (nint)pSource), pSource);
                pSource = (GcDMMEPlotProperty*)((nint)pSource + 24);
            }
            while (numObjects != 0);
        }
    }

    /// <summary>
    /// Same capacity rules as the other CopyBuffer methods. Kept properties are copy-constructed
    /// into the new buffer with InitPlotProperty, so each string field gets its own copy before the
    /// old buffer is released.
    /// </summary>
    internal static unsafe void CopyPlotPropertyArrayBuffer(OdGcDMMEPlotPropertyArray* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        OdGcDMMEPlotPropertyArray.Buffer* oldBuffer = (OdGcDMMEPlotPropertyArray.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        GcDMMEPlotProperty* source;
        int remaining;
        int copyLength;
        OdGcDMMEPlotPropertyArray.Buffer* newBuffer = PlotPropertyArrayBufferAllocate(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (GcDMMEPlotProperty*)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                InitPlotProperty((GcDMMEPlotProperty*)(offset + (nint)source), source);
                source = (GcDMMEPlotProperty*)((nint)source + 24);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        PlotPropertyArrayBufferRelease(oldBuffer);
    }

    internal static unsafe GcDMMEPlotProperty* PlotPropertyArrayBegin(OdGcDMMEPlotPropertyArray* a) => PlotPropertyArrayBeginNonConst(a);

    /// <summary>
    /// Erases every element from begin to end and returns the array for chaining.
    /// </summary>
    internal static unsafe OdGcDMMEPlotPropertyArray* ClearPlotPropertyArray(OdGcDMMEPlotPropertyArray* a)
    {
        GcDMMEPlotProperty* pDestination = PlotPropertyArrayEndNonConst(a);
        PlotPropertyArrayErase(a, PlotPropertyArrayBeginNonConst(a), pDestination);
        return a;
    }

    internal static unsafe OdGcDMMWideStringArray* ResizeWideStringArray(OdGcDMMWideStringArray* a, int logLength)
    {
        WideStringArraySetLogicalLength(a, logLength);
        return a;
    }

    /// <summary>
    /// A wide string is 12 bytes, with its character pointer at offset 4 and its length at offset
    /// 8. sourceLength points at the source's offset 8, so the data pointer is read 4 bytes before
    /// it. Each target is destroyed, given the source length and then reallocated with a copy of
    /// the source text.
    /// </summary>
    internal static unsafe void CopyWideStrings(GcDMMWideString* pDestination, GcDMMWideString* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            GcDMMWideString* sourceLength = (GcDMMWideString*)((nint)pSource + 8);
            GcDMMWideString* target = pDestination;
            do
            {
                numObjects--;
                DestructWideString(target);
                *(int*)((nint)target + 8) = *(int*)sourceLength;
                // AllocWideString copies length + 1 characters, so the source terminator comes
                // along.
                AllocWideString(target, (char*)(*(int*)((nint)sourceLength - 4)), (uint)(*(int*)sourceLength));
                sourceLength = (GcDMMWideString*)((nint)sourceLength + 12);
                target = (GcDMMWideString*)((nint)target + 12);
            }
            while (numObjects != 0);
        }
    }

    /// <summary>
    /// Destroys the current text, copies the length and then duplicates the characters, so a and ws
    /// end up with separate buffers.
    /// </summary>
    internal static unsafe GcDMMWideString* AssignWideString(GcDMMWideString* a, GcDMMWideString* ws)
    {
        DestructWideString(a);
        *(int*)((nint)a + 8) = *(int*)((nint)ws + 8);
        AllocWideString(a, (char*)(*(int*)((nint)ws + 4)), (uint)(*(int*)((nint)ws + 8)));
        return a;
    }

    /// <summary>
    /// When the destination starts inside the source range, it walks backwards from the last
    /// element, so every source string is read before its slot is overwritten. Otherwise it falls
    /// back to the forward CopyWideStrings.
    /// </summary>
    internal static unsafe void MoveWideStrings(GcDMMWideString* pDestination, GcDMMWideString* pSource, int numObjects)
    {
        if ((nuint)(nint)pDestination > (nuint)(nint)pSource)
        {
            uint byteCount = (uint)(numObjects * 12);
            GcDMMWideString* sourceEnd = (GcDMMWideString*)((nint)pSource + (int)byteCount);
            if ((nuint)(nint)pDestination < (nuint)(nint)sourceEnd)
            {
                if (numObjects != 0)
                {
                    GcDMMWideString* sourceLength = (GcDMMWideString*)((nint)sourceEnd + 8);
                    GcDMMWideString* target = (GcDMMWideString*)((int)byteCount + (nint)pDestination);
                    int offset = (int)((nint)pDestination - (nint)pSource);
                    do
                    {
                        numObjects--;
                        sourceLength = (GcDMMWideString*)((nint)sourceLength - 12);
                        target = (GcDMMWideString*)((nint)target - 12);
                        DestructWideString(target);
                        *(int*)(offset + (nint)sourceLength) = *(int*)sourceLength;
                        AllocWideString(target, (char*)(*(int*)((nint)sourceLength - 4)), (uint)(*(int*)sourceLength));
                    }
                    while (numObjects != 0);
                }
                return;
            }
        }
        CopyWideStrings(pDestination, pSource, numObjects);
    }

    internal static unsafe GcDMMWideString* WideStringArrayData(OdGcDMMWideStringArray* a) => (GcDMMWideString*)(*(int*)a);

    internal static unsafe GcDMMWideString* WideStringArrayEnd(OdGcDMMWideStringArray* a) => WideStringArrayEndNonConst(a);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WideStringsUseRealloc() => false;

    /// <summary>
    /// Records the length and allocates room for iLen characters plus a terminator without writing
    /// any text. For iLen 3 that is 8 bytes. CopyIntoWideString can fill the room afterwards.
    /// </summary>
    internal static unsafe void AllocWideString(GcDMMWideString* a, uint iLen)
    {
        *(int*)((nint)a + 8) = (int)iLen;
        uint cb = ((iLen + 1u <= 2147483647u) ? (iLen + 1u << 1) : uint.MaxValue);
        *(int*)((nint)a + 4) = (int)OperatorNew(cb);
    }

    internal static unsafe void CopyIntoWideString(GcDMMWideString* a, int iStartOffset, char* pwsz, uint iChars)
    {
        // Start offset and count are in characters and are doubled to bytes, with no bounds check
        // against the allocated length.
        memmove((void*)(iStartOffset * 2 + *(int*)((nint)a + 4)), (void*)pwsz, iChars << 1);
    }

    internal static unsafe void AllocWideString(GcDMMWideString* a, char* pwsz, uint iLen)
    {
        // The length is unsigned, so this returns only for zero. In that case neither the length
        // nor the pointer field is written here.
        if (iLen <= 0)
        {
            return;
        }
        *(int*)((nint)a + 8) = (int)iLen;
        uint cb = ((iLen + 1u <= 2147483647u) ? (iLen + 1u << 1) : uint.MaxValue);
        void* buffer = OperatorNew(cb);
        *(int*)((nint)a + 4) = (int)buffer;
        // Copies iLen characters plus the terminator. For iLen 3 that is 8 bytes, matching the
        // allocation.
        memmove(buffer, (void*)pwsz, iLen * 2u + 2u);
    }

    internal static unsafe void ConstructWideStringElement(GcDMMWideString* pObject, GcDMMWideString* value)
    {
        CopyConstructWideString(pObject, value);
    }

    /// <summary>
    /// Copy-constructs numObjects 12-byte wide strings into raw memory from the first to the last,
    /// using the distance between the two ranges to find each target.
    /// </summary>
    internal static unsafe void ConstructWideStringElements(GcDMMWideString* pDestination, GcDMMWideString* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                CopyConstructWideString((GcDMMWideString*)(offset + (nint)pSource), pSource);
                pSource = (GcDMMWideString*)((nint)pSource + 12);
            }
            while (numObjects != 0);
        }
    }
}
