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
		clu(*(int*)p - 16);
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
		clu(old - 16);
	}

	private static void ElemConstructIdArray(byte* p)
	{
		*(int*)p = (int)EmptyArrayData();
	}

	private static OdArrayElement IdArrays()
	{
		return Element(4, &ElemConstructIdArray, &ElemShareIdArray, &ElemAssignIdArray, &ElemDestroyIdArray);
	}

	private static void ElemConstructString(byte* p) => esr((OdString*)p);
	private static void ElemCopyString(byte* d, byte* s) => cze((OdString*)d, (OdString*)s);
	private static void ElemAssignString(byte* d, byte* s) => cap((OdString*)d, (OdString*)s);
	private static void ElemDestroyString(byte* p) => eml((OdString*)p);

	private static OdArrayElement Strings()
	{
		return Element(4, &ElemConstructString, &ElemCopyString, &ElemAssignString, &ElemDestroyString);
	}

	private static void ElemConstructDsdEntry(byte* p) => esq((GcPlDSDEntry*)p);
	private static void ElemCopyDsdEntry(byte* d, byte* s) => esq((GcPlDSDEntry*)d, (GcPlDSDEntry*)s);
	private static void ElemAssignDsdEntry(byte* d, byte* s) => ess((GcPlDSDEntry*)d, (GcPlDSDEntry*)s);

	private static OdArrayElement DsdEntries()
	{
		return Element(8, &ElemConstructDsdEntry, &ElemCopyDsdEntry, &ElemAssignDsdEntry, null);
	}

	private static void ElemCopyPlotConfigInfo(byte* d, byte* s) => eth((GcPlPlotConfigInfo*)d, (GcPlPlotConfigInfo*)s);

	private static OdArrayElement PlotConfigInfos()
	{
		return Element(8, null, &ElemCopyPlotConfigInfo, &ElemCopyPlotConfigInfo, null);
	}

	private static void ElemConstructPlotProperty(byte* p) => ddw((GcDMMEPlotProperty*)p);
	private static void ElemCopyPlotProperty(byte* d, byte* s) => ddw((GcDMMEPlotProperty*)d, (GcDMMEPlotProperty*)s);
	private static void ElemAssignPlotProperty(byte* d, byte* s) => dex((GcDMMEPlotProperty*)d, (GcDMMEPlotProperty*)s);
	private static void ElemDestroyPlotProperty(byte* p) => dgv((GcDMMEPlotProperty*)p);

	private static OdArrayElement PlotProperties()
	{
		return Element(24, &ElemConstructPlotProperty, &ElemCopyPlotProperty, &ElemAssignPlotProperty, &ElemDestroyPlotProperty);
	}

	private static void ElemConstructWideString(byte* p) => InitWideString((GcDMMWideString*)p);
	private static void ElemCopyWideString(byte* d, byte* s) => dfg((GcDMMWideString*)d, (GcDMMWideString*)s);
	private static void ElemAssignWideString(byte* d, byte* s) => dfm((GcDMMWideString*)d, (GcDMMWideString*)s);
	private static void ElemDestroyWideString(byte* p) => dhh((GcDMMWideString*)p);

	private static OdArrayElement WideStrings()
	{
		return Element(12, &ElemConstructWideString, &ElemCopyWideString, &ElemAssignWideString, &ElemDestroyWideString);
	}

	private static void ElemDestroyXmlAttribute(byte* p) => DestroyXmlAttribute((GcDMMXMLAttribute*)p);
	private static void ElemDestroyResourceInfo(byte* p) => DestroyResourceInfo((GcDMMResourceInfo*)p);
	private static void ElemDestroyFullSubentPath(byte* p) => cvx((OdDbFullSubentPath*)p);

	// ---- OdDbObjectIdArray (ax) ----

	internal static void clu(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void clu(OdDbObjectIdArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void cky(OdDbObjectIdArray* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static void cle(OdDbObjectIdArray* array, int logLength)
	{
		ArrayResize(array, logLength, Plain(4));
	}

	internal static OdDbObjectId* cwr(OdDbObjectIdArray* array, OdDbObjectId* first, OdDbObjectId* last)
	{
		return (OdDbObjectId*)ArrayErase(array, (byte*)first, (byte*)last, Plain(4));
	}

	internal static OdDbObjectId* cwv(OdDbObjectIdArray* array)
	{
		return (OdDbObjectId*)ArrayEnd(array, Plain(4));
	}

	internal static OdDbObjectId* cww(OdDbObjectIdArray* array)
	{
		return (OdDbObjectId*)ArrayBegin(array, Plain(4));
	}

	// ---- OdDbObjectIdArrayArray ----

	internal static void ctq(OdDbObjectIdArrayArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, IdArrays());
	}

	internal static void ctv(OdDbObjectIdArrayArray* array)
	{
		ArrayCopyIfShared(array, IdArrays());
	}

	// ---- OdGeCurve3dArray (curve pointers) ----

	internal static void cts(OdGeCurve3dArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void ctz(OdGeCurve3dArray* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static OdGeCurve3dArray.Buffer* cuo(int physicalLength, int growBy)
	{
		return (OdGeCurve3dArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- OdDbFullSubentPathArray ----

	internal static void cvt(OdDbFullSubentPathArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Element(16, null, null, null, &ElemDestroyFullSubentPath));
	}

	// ---- OdStringArray ----

	internal static void cxo(OdStringArray.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Strings());
	}

	internal static void cxx(OdStringArray* array)
	{
		ArrayCopyIfShared(array, Strings());
	}

	internal static OdStringArray.Buffer* cyp(int physicalLength, int growBy)
	{
		return (OdStringArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- OdGcDsdEntryArray (fp) ----

	internal static void cxk(void* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, DsdEntries());
	}

	internal static void czl(fp* array)
	{
		ArrayCopyIfShared(array, DsdEntries());
	}

	internal static OdGcDsdEntryArray.Buffer* cza(int physicalLength, int growBy)
	{
		return (OdGcDsdEntryArray.Buffer*)AllocArrayBuffer(physicalLength, growBy, 8);
	}

	internal static void cye(fp* array, int logLength)
	{
		ArrayResize(array, logLength, DsdEntries());
	}

	internal static GcPlDSDEntry* czk(fp* array, GcPlDSDEntry* first, GcPlDSDEntry* last)
	{
		return (GcPlDSDEntry*)ArrayErase(array, (byte*)first, (byte*)last, DsdEntries());
	}

	internal static GcPlDSDEntry* czp(fp* array)
	{
		return (GcPlDSDEntry*)ArrayEnd(array, DsdEntries());
	}

	internal static GcPlDSDEntry* czq(fp* array)
	{
		return (GcPlDSDEntry*)ArrayBegin(array, DsdEntries());
	}

	// ---- jf (string pointers) ----

	internal static void dab(jf.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void daf(jf* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static jf.Buffer* dak(int physicalLength, int growBy)
	{
		return (jf.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- jh (GcPlPlotConfigInfo) ----

	internal static void dax(jh.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, PlotConfigInfos());
	}

	internal static void dbb(jh* array)
	{
		ArrayCopyIfShared(array, PlotConfigInfos());
	}

	internal static jh.Buffer* dbg(int physicalLength, int growBy)
	{
		return (jh.Buffer*)AllocArrayBuffer(physicalLength, growBy, 8);
	}

	// ---- js (int) ----

	internal static void dde(js.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(4));
	}

	internal static void ddh(js* array)
	{
		ArrayCopyIfShared(array, Plain(4));
	}

	internal static js.Buffer* ddo(int physicalLength, int growBy)
	{
		return (js.Buffer*)AllocArrayBuffer(physicalLength, growBy, 4);
	}

	// ---- ju (GcDMMEPlotProperty) ----

	internal static void dgz(ju.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, PlotProperties());
	}

	internal static void ddz(ju* array, int logLength)
	{
		ArrayResize(array, logLength, PlotProperties());
	}

	internal static GcDMMEPlotProperty* deh(ju* array, GcDMMEPlotProperty* first, GcDMMEPlotProperty* last)
	{
		return (GcDMMEPlotProperty*)ArrayErase(array, (byte*)first, (byte*)last, PlotProperties());
	}

	internal static GcDMMEPlotProperty* dei(ju* array)
	{
		return (GcDMMEPlotProperty*)ArrayEnd(array, PlotProperties());
	}

	internal static GcDMMEPlotProperty* fbh(ju* array)
	{
		return (GcDMMEPlotProperty*)ArrayBegin(array, PlotProperties());
	}

	internal static ju.Buffer* deo(int physicalLength, int growBy)
	{
		return (ju.Buffer*)AllocArrayBuffer(physicalLength, growBy, 24);
	}

	// ---- jx (GcDMMWideString) ----

	internal static void dhl(jx.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, WideStrings());
	}

	internal static void dfj(jx* array, int logLength)
	{
		ArrayResize(array, logLength, WideStrings());
	}

	internal static GcDMMWideString* dfs(jx* array, GcDMMWideString* first, GcDMMWideString* last)
	{
		return (GcDMMWideString*)ArrayErase(array, (byte*)first, (byte*)last, WideStrings());
	}

	internal static GcDMMWideString* dft(jx* array)
	{
		return (GcDMMWideString*)ArrayEnd(array, WideStrings());
	}

	internal static GcDMMWideString* fbj(jx* array)
	{
		return (GcDMMWideString*)ArrayBegin(array, WideStrings());
	}

	internal static jx.Buffer* dfz(int physicalLength, int growBy)
	{
		return (jx.Buffer*)AllocArrayBuffer(physicalLength, growBy, 12);
	}

	internal static void ReleaseWideStringBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, WideStrings());
	}

	// ---- jw (GcDMMXMLAttribute), kf (GcDMMResourceInfo) ----

	internal static void dgs(jw.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Element(16, null, null, null, &ElemDestroyXmlAttribute));
	}

	internal static void dje(kf.Buffer* buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Element(12, null, null, null, &ElemDestroyResourceInfo));
	}

	internal static kf.Buffer* djy(int physicalLength, int growBy)
	{
		return (kf.Buffer*)AllocArrayBuffer(physicalLength, growBy, 12);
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

	internal static void dxk(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, Plain(16));
	}

	// buffer of an OdPlPlotConfigInfoArray
	internal static void ReleasePlotConfigInfoBuffer(int buffer)
	{
		ReleaseArrayBuffer((byte*)buffer, PlotConfigInfos());
	}
}
