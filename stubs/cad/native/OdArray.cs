// Stand-in for the CAD core's natives: OdArray<T>, the kernel's reference-counted arrays, for the element types the glue uses.
// The array object holds a pointer to its elements; the buffer header is the 16 bytes before them:
// references @0, grow by @4, allocated length @8, logical length @12. Pointers are kept in 32-bit slots, as the glue reads them.
using System;

internal unsafe partial class Module1
{
	// element operations of one array type (null = plain bytes). The function pointers are kept as void*:
	// Mono (6.8) cannot copy structs with function-pointer fields.
	private struct OdArrayElement
	{
		internal int Size;
		internal void* Construct;
		internal void* CopyConstruct;
		internal void* Assign;
		internal void* Destroy;
	}

	private static OdArrayElement Element(int size, delegate*<byte*, void> construct, delegate*<byte*, byte*, void> copyConstruct,
		delegate*<byte*, byte*, void> assign, delegate*<byte*, void> destroy)
	{
		return new OdArrayElement { Size = size, Construct = (void*)construct, CopyConstruct = (void*)copyConstruct, Assign = (void*)assign, Destroy = (void*)destroy };
	}

	// the shared empty buffer of arrays that own nothing (never freed)
	private static byte* s_emptyArrayBuffer;

	internal static byte* EmptyArrayData()
	{
		if (s_emptyArrayBuffer == null)
		{
			byte* buffer = (byte*)NativeHeap.Alloc(16u);
			*(int*)buffer = int.MaxValue / 2;
			*(int*)(buffer + 4) = -100;
			s_emptyArrayBuffer = buffer;
		}
		return s_emptyArrayBuffer + 16;
	}

	private static byte* ArrayData(void* array)
	{
		return (byte*)*(int*)array;
	}

	private static void SetArrayData(void* array, byte* data)
	{
		*(int*)array = (int)data;
	}

	private static byte* AllocArrayBuffer(int physicalLength, int growBy, int elementSize)
	{
		if (physicalLength < 0)
			physicalLength = 0;
		byte* buffer = (byte*)NativeHeap.Alloc((uint)(16 + physicalLength * elementSize));
		*(int*)buffer = 1;
		*(int*)(buffer + 4) = growBy;
		*(int*)(buffer + 8) = physicalLength;
		*(int*)(buffer + 12) = 0;
		return buffer;
	}

	private static void CopyElement(OdArrayElement e, byte* destination, byte* source)
	{
		if (e.CopyConstruct != null)
			((delegate*<byte*, byte*, void>)e.CopyConstruct)(destination, source);
		else
			Buffer.MemoryCopy(source, destination, e.Size, e.Size);
	}

	private static void ReleaseArrayBuffer(byte* buffer, OdArrayElement e)
	{
		if (buffer == null || buffer == s_emptyArrayBuffer || buffer + 16 == EmptyArrayData())
			return;
		if (--*(int*)buffer != 0)
			return;
		if (e.Destroy != null)
		{
			int length = *(int*)(buffer + 12);
			for (int i = length - 1; i >= 0; i--)
				((delegate*<byte*, void>)e.Destroy)(buffer + 16 + i * e.Size);
		}
		NativeHeap.Free(buffer);
	}

	// moves the elements into a new unshared buffer of the given capacity
	private static void ReallocArray(void* array, int physicalLength, OdArrayElement e)
	{
		byte* data = ArrayData(array);
		byte* old = data - 16;
		int length = *(int*)(old + 12);
		byte* buffer = AllocArrayBuffer(Math.Max(physicalLength, length), *(int*)(old + 4), e.Size);
		for (int i = 0; i < length; i++)
			CopyElement(e, buffer + 16 + i * e.Size, data + i * e.Size);
		*(int*)(buffer + 12) = length;
		SetArrayData(array, buffer + 16);
		ReleaseArrayBuffer(old, e);
	}

	// copy_if_referenced: gives the array its own buffer before it is changed
	private static void ArrayCopyIfShared(void* array, OdArrayElement e)
	{
		byte* buffer = ArrayData(array) - 16;
		if (*(int*)buffer > 1)
			ReallocArray(array, *(int*)(buffer + 8), e);
	}

	private static byte* ArrayBegin(void* array, OdArrayElement e)
	{
		ArrayCopyIfShared(array, e);
		return ArrayData(array);
	}

	private static byte* ArrayEnd(void* array, OdArrayElement e)
	{
		ArrayCopyIfShared(array, e);
		byte* data = ArrayData(array);
		return data + *(int*)(data - 4) * e.Size;
	}

	private static void ArrayResize(void* array, int length, OdArrayElement e)
	{
		ArrayCopyIfShared(array, e);
		byte* data = ArrayData(array);
		int old = *(int*)(data - 4);
		if (length > old)
		{
			int physical = *(int*)(data - 8);
			if (length > physical)
			{
				int growBy = *(int*)(data - 12);
				int grown = growBy > 0 ? (length + growBy - 1) / growBy * growBy : Math.Max(length, physical + physical * -growBy / 100);
				ReallocArray(array, grown, e);
				data = ArrayData(array);
			}
			for (int i = old; i < length; i++)
			{
				byte* p = data + i * e.Size;
				if (e.Construct != null)
					((delegate*<byte*, void>)e.Construct)(p);
				else
					for (int b = 0; b < e.Size; b++)
						p[b] = 0;
			}
		}
		else if (e.Destroy != null)
		{
			for (int i = old - 1; i >= length; i--)
				((delegate*<byte*, void>)e.Destroy)(data + i * e.Size);
		}
		*(int*)(data - 4) = length;
	}

	// erase(first, last): the elements after the range move down over it
	private static byte* ArrayErase(void* array, byte* first, byte* last, OdArrayElement e)
	{
		// A reversed range is swapped and then erased, and a range reaching outside the array is
		// ignored and first is returned. The CAD core's OdArray erase raises an invalid-index
		// error in both of these cases.
		if (first > last)
		{
			byte* t = first;
			first = last;
			last = t;
		}
		byte* data = ArrayData(array);
		int length = *(int*)(data - 4);
		int from = (int)((first - data) / e.Size), to = (int)((last - data) / e.Size);
		if (from < 0 || to > length || from >= to)
			return first;
		ArrayCopyIfShared(array, e);
		data = ArrayData(array);
		int count = to - from;
		for (int i = to; i < length; i++)
		{
			byte* destination = data + (i - count) * e.Size, source = data + i * e.Size;
			if (e.Assign != null)
				((delegate*<byte*, byte*, void>)e.Assign)(destination, source);
			else
				Buffer.MemoryCopy(source, destination, e.Size, e.Size);
		}
		if (e.Destroy != null)
			for (int i = length - 1; i >= length - count; i--)
				((delegate*<byte*, void>)e.Destroy)(data + i * e.Size);
		*(int*)(data - 4) = length - count;
		return data + from * e.Size;
	}

	// ---- element types ----

	private static OdArrayElement Plain(int size)
	{
		return Element(size, null, null, null, null);
	}

	private static void ElemDestroyIdArray(byte* p)
	{
		ObjectIdArrayBufferRelease(*(int*)p - 16);
	}

	private static void ElemShareIdArray(byte* destination, byte* source)
	{
		byte* data = (byte*)*(int*)source;
		if (data != EmptyArrayData())
			*(int*)(data - 16) += 1;
		*(int*)destination = (int)data;
	}

	private static void ElemAssignIdArray(byte* destination, byte* source)
	{
		int old = *(int*)destination;
		ElemShareIdArray(destination, source);
		ObjectIdArrayBufferRelease(old - 16);
	}

	private static void ElemConstructIdArray(byte* p)
	{
		*(int*)p = (int)EmptyArrayData();
	}

	private static OdArrayElement IdArrays()
	{
		return Element(4, &ElemConstructIdArray, &ElemShareIdArray, &ElemAssignIdArray, &ElemDestroyIdArray);
	}

	private static void ElemConstructString(byte* p) => InitOdString((OdString*)p);
	private static void ElemCopyString(byte* d, byte* s) => CopyConstructOdString((OdString*)d, (OdString*)s);
	private static void ElemAssignString(byte* d, byte* s) => SetOdString((OdString*)d, (OdString*)s);
	private static void ElemDestroyString(byte* p) => DestructOdString((OdString*)p);

	private static OdArrayElement Strings()
	{
		return Element(4, &ElemConstructString, &ElemCopyString, &ElemAssignString, &ElemDestroyString);
	}

	private static void ElemConstructDsdEntry(byte* p) => InitDsdEntry((GcPlDSDEntry*)p);
	private static void ElemCopyDsdEntry(byte* d, byte* s) => InitDsdEntry((GcPlDSDEntry*)d, (GcPlDSDEntry*)s);
	private static void ElemAssignDsdEntry(byte* d, byte* s) => AssignDsdEntry((GcPlDSDEntry*)d, (GcPlDSDEntry*)s);

	private static OdArrayElement DsdEntries()
	{
		return Element(8, &ElemConstructDsdEntry, &ElemCopyDsdEntry, &ElemAssignDsdEntry, null);
	}

	private static void ElemCopyPlotConfigInfo(byte* d, byte* s) => InitPlotConfigInfo((GcPlPlotConfigInfo*)d, (GcPlPlotConfigInfo*)s);

	private static OdArrayElement PlotConfigInfos()
	{
		return Element(8, null, &ElemCopyPlotConfigInfo, &ElemCopyPlotConfigInfo, null);
	}

	private static void ElemConstructPlotProperty(byte* p) => InitPlotProperty((GcDMMEPlotProperty*)p);
	private static void ElemCopyPlotProperty(byte* d, byte* s) => InitPlotProperty((GcDMMEPlotProperty*)d, (GcDMMEPlotProperty*)s);
	private static void ElemAssignPlotProperty(byte* d, byte* s) => AssignPlotProperty((GcDMMEPlotProperty*)d, (GcDMMEPlotProperty*)s);
	private static void ElemDestroyPlotProperty(byte* p) => ClearPlotProperty((GcDMMEPlotProperty*)p);

	private static OdArrayElement PlotProperties()
	{
		return Element(24, &ElemConstructPlotProperty, &ElemCopyPlotProperty, &ElemAssignPlotProperty, &ElemDestroyPlotProperty);
	}

	private static void ElemConstructWideString(byte* p) => InitWideString((GcDMMWideString*)p);
	private static void ElemCopyWideString(byte* d, byte* s) => CopyConstructWideString((GcDMMWideString*)d, (GcDMMWideString*)s);
	private static void ElemAssignWideString(byte* d, byte* s) => AssignWideString((GcDMMWideString*)d, (GcDMMWideString*)s);
	private static void ElemDestroyWideString(byte* p) => DestructWideString((GcDMMWideString*)p);

	private static OdArrayElement WideStrings()
	{
		return Element(12, &ElemConstructWideString, &ElemCopyWideString, &ElemAssignWideString, &ElemDestroyWideString);
	}

	private static void ElemDestroyXmlAttribute(byte* p) => DestroyXmlAttribute((GcDMMXMLAttribute*)p);
	private static void ElemDestroyResourceInfo(byte* p) => DestroyResourceInfo((GcDMMResourceInfo*)p);
	private static void ElemDestroyFullSubentPath(byte* p) => DestructFullSubentPath((OdDbFullSubentPath*)p);

	// ---- OdDbObjectIdArray ----

	internal static void ObjectIdArrayBufferRelease(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void ObjectIdArrayBufferRelease(OdDbObjectIdArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void ObjectIdArrayCopyIfReferenced(OdDbObjectIdArray* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static void ObjectIdArraySetLogicalLength(OdDbObjectIdArray* array, int logLength)
	{
		ArrayResize(array, logLength, Plain(4));
	}

	internal static OdDbObjectId* ObjectIdArrayErase(OdDbObjectIdArray* array, OdDbObjectId* first, OdDbObjectId* last)
	{
		return (OdDbObjectId*)ArrayErase(array, (byte*)first, (byte*)last, Plain(4));
	}

	internal static OdDbObjectId* ObjectIdArrayEndNonConst(OdDbObjectIdArray* array)
	{
		return (OdDbObjectId*)ArrayEnd(array, Plain(4));
	}

	internal static OdDbObjectId* ObjectIdArrayBeginNonConst(OdDbObjectIdArray* array)
	{
		return (OdDbObjectId*)ArrayBegin(array, Plain(4));
	}

	// ---- OdDbObjectIdArrayArray ----

	internal static void ObjectIdArrayArrayBufferRelease(OdDbObjectIdArrayArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, IdArrays());
	}

	internal static void ObjectIdArrayArrayCopyIfReferenced(OdDbObjectIdArrayArray* array)
	{
		ArrayCopyIfShared(array, IdArrays());
	}

	// ---- OdGeCurve3dArray (curve pointers) ----

	internal static void CurveArrayBufferRelease(OdGeCurve3dArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void CurveArrayCopyIfReferenced(OdGeCurve3dArray* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static OdGeCurve3dArray.Buffer* CurveArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdGeCurve3dArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- OdDbFullSubentPathArray ----

	internal static void FullSubentPathArrayBufferRelease(OdDbFullSubentPathArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Element(16, null, null, null, &ElemDestroyFullSubentPath));
	}

	// ---- OdStringArray ----

	internal static void StringArrayBufferRelease(OdStringArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Strings());
	}

	internal static void StringArrayCopyIfReferenced(OdStringArray* array)
	{
		ArrayCopyIfShared(array, Strings());
	}

	internal static OdStringArray.Buffer* StringArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdStringArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- OdGcDsdEntryArray (OdGcPlDSDEntryArray) ----

	internal static void DsdEntryArrayBufferRelease(void* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, DsdEntries());
	}

	internal static void DsdEntryArrayCopyIfReferenced(OdGcPlDSDEntryArray* array)
	{
		ArrayCopyIfShared(array, DsdEntries());
	}

	internal static OdGcDsdEntryArray.Buffer* DsdEntryArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdGcDsdEntryArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 8);
	}

	internal static void DsdEntryArraySetLogicalLength(OdGcPlDSDEntryArray* array, int logLength)
	{
		ArrayResize(array, logLength, DsdEntries());
	}

	internal static GcPlDSDEntry* DsdEntryArrayErase(OdGcPlDSDEntryArray* array, GcPlDSDEntry* first, GcPlDSDEntry* last)
	{
		return (GcPlDSDEntry*)ArrayErase(array, (byte*)first, (byte*)last, DsdEntries());
	}

	internal static GcPlDSDEntry* DsdEntryArrayEndNonConst(OdGcPlDSDEntryArray* array)
	{
		return (GcPlDSDEntry*)ArrayEnd(array, DsdEntries());
	}

	internal static GcPlDSDEntry* DsdEntryArrayBeginNonConst(OdGcPlDSDEntryArray* array)
	{
		return (GcPlDSDEntry*)ArrayBegin(array, DsdEntries());
	}

	// ---- OdCharPtrArray (string pointers) ----

	internal static void StringPointerArrayBufferRelease(OdCharPtrArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void StringPointerArrayCopyIfReferenced(OdCharPtrArray* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static OdCharPtrArray.Buffer* StringPointerArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdCharPtrArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- OdGcPlPlotConfigInfoArray ----

	internal static void PlotConfigInfoArrayBufferRelease(OdGcPlPlotConfigInfoArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, PlotConfigInfos());
	}

	internal static void PlotConfigInfoArrayCopyIfReferenced(OdGcPlPlotConfigInfoArray* array)
	{
		ArrayCopyIfShared(array, PlotConfigInfos());
	}

	internal static OdGcPlPlotConfigInfoArray.Buffer* PlotConfigInfoArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdGcPlPlotConfigInfoArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 8);
	}

	// ---- OdIntArrayB (int) ----

	internal static void IntArrayBufferRelease(OdIntArrayB.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void IntArrayCopyIfReferenced(OdIntArrayB* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static OdIntArrayB.Buffer* IntArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdIntArrayB.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- OdGcDMMEPlotPropertyArray ----

	internal static void PlotPropertyArrayBufferRelease(OdGcDMMEPlotPropertyArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, PlotProperties());
	}

	internal static void PlotPropertyArraySetLogicalLength(OdGcDMMEPlotPropertyArray* array, int logLength)
	{
		ArrayResize(array, logLength, PlotProperties());
	}

	internal static GcDMMEPlotProperty* PlotPropertyArrayErase(OdGcDMMEPlotPropertyArray* array, GcDMMEPlotProperty* first, GcDMMEPlotProperty* last)
	{
		return (GcDMMEPlotProperty*)ArrayErase(array, (byte*)first, (byte*)last, PlotProperties());
	}

	internal static GcDMMEPlotProperty* PlotPropertyArrayEndNonConst(OdGcDMMEPlotPropertyArray* array)
	{
		return (GcDMMEPlotProperty*)ArrayEnd(array, PlotProperties());
	}

	internal static GcDMMEPlotProperty* PlotPropertyArrayBeginNonConst(OdGcDMMEPlotPropertyArray* array)
	{
		return (GcDMMEPlotProperty*)ArrayBegin(array, PlotProperties());
	}

	internal static OdGcDMMEPlotPropertyArray.Buffer* PlotPropertyArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdGcDMMEPlotPropertyArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 24);
	}

	// ---- OdGcDMMWideStringArray ----

	internal static void WideStringArrayBufferRelease(OdGcDMMWideStringArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, WideStrings());
	}

	internal static void WideStringArraySetLogicalLength(OdGcDMMWideStringArray* array, int logLength)
	{
		ArrayResize(array, logLength, WideStrings());
	}

	internal static GcDMMWideString* WideStringArrayErase(OdGcDMMWideStringArray* array, GcDMMWideString* first, GcDMMWideString* last)
	{
		return (GcDMMWideString*)ArrayErase(array, (byte*)first, (byte*)last, WideStrings());
	}

	internal static GcDMMWideString* WideStringArrayEndNonConst(OdGcDMMWideStringArray* array)
	{
		return (GcDMMWideString*)ArrayEnd(array, WideStrings());
	}

	internal static GcDMMWideString* WideStringArrayBeginNonConst(OdGcDMMWideStringArray* array)
	{
		return (GcDMMWideString*)ArrayBegin(array, WideStrings());
	}

	internal static OdGcDMMWideStringArray.Buffer* WideStringArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdGcDMMWideStringArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 12);
	}

	internal static void ReleaseWideStringBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, WideStrings());
	}

	// ---- OdGcDMMXMLAttributeArray, OdGcDMMResourceInfoArray ----

	internal static void XmlAttributeArrayBufferRelease(OdGcDMMXMLAttributeArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Element(16, null, null, null, &ElemDestroyXmlAttribute));
	}

	internal static void ResourceInfoArrayBufferRelease(OdGcDMMResourceInfoArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Element(12, null, null, null, &ElemDestroyResourceInfo));
	}

	internal static OdGcDMMResourceInfoArray.Buffer* ResourceInfoArrayBufferAllocate(int physicalLength, int growBy)
	{
		return (OdGcDMMResourceInfoArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 12);
	}

	// ---- arrays of plain values: linetype dashes, 2d points, clip boundary points ----

	internal static void ReleaseDashBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(1));
	}

	internal static void ReleasePointBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(16));
	}

	internal static void ReleaseClipPointBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(16));
	}

	// buffer of an OdPlPlotConfigInfoArray
	internal static void ReleasePlotConfigInfoBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, PlotConfigInfos());
	}
}
