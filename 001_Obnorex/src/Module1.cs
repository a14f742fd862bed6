/*
 * Native-memory helpers for a publishing module. They do pointer arithmetic over fixed-layout
 * records: wide strings, resource infos, XML attributes, plot properties and nodes. They also
 * manage reference-counted array buffers, whose 16-byte header sits just before the data pointer
 * that an array stores, and they wrap module lifecycle, value formatting, a table-driven CRC and
 * Win32 calls. String fields hold heap copies made by CopyWideString and are released with
 * OperatorDelete, so setters free the old copy before storing a new one. CopyWideStringArrayBuffer
 * and CopyResourceInfoArrayBuffer copy elements into a newly allocated buffer, point the array at
 * it and release the old one. A Publisher is reached from native memory through a GCHandle, which
 * InitPublisherHandle must create before it is read or replaced and which FreePublisherHandle
 * frees.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
	/// <summary>
	/// Returns the address offset bytes past pointer; most field reads and writes below go through
	/// it with fixed byte offsets.
	/// </summary>
	private static byte* At(void* pointer, int offset)
	{
		return (byte*)pointer + offset;
	}

	/// <summary>
	/// Resource info records are 12 bytes (three string pointers at offsets 0, 4 and 8), so index 3
	/// lands 36 bytes past first.
	/// </summary>
	private static GcDMMResourceInfo* ResourceAt(GcDMMResourceInfo* first, int index)
	{
		return (GcDMMResourceInfo*)((byte*)first + index * 12);
	}

	private static char* CopyWideString(char* source)
	{
		// A null source yields null, so setting a field from null leaves it empty rather than
		// allocating.
		if (source == null)
			return null;
		char* end = source;
		while (*end != '\0')
			end++;
		// length counts the terminator: for "abc" the scan stops after three chars, length is 4
		// and the byte count is 8.
		uint length = (uint)(end - source) + 1u;
		// Doubling chars to bytes would wrap above 2147483647 chars, so the byte count saturates
		// at uint.MaxValue instead.
		uint byteCount = length <= 2147483647u ? length << 1 : uint.MaxValue;
		char* copy = (char*)OperatorNew(byteCount);
		wcscpy_s(copy, length, source);
		return copy;
	}

	/// <summary>
	/// Frees the field's previous copy and nulls it before storing a fresh copy of value, so the
	/// field never points at freed text.
	/// </summary>
	private static void ReplaceWideString(char** field, char* value)
	{
		if (*field != null)
		{
			OperatorDelete(*field);
			*field = null;
		}
		*field = CopyWideString(value);
	}

	/// <summary>
	/// Grows or shrinks the array into a new buffer: it picks a physical length from the old
	/// buffer's grow-by setting, copy-constructs up to len elements, repoints the array and then
	/// releases the old buffer.
	/// </summary>
	internal static void CopyWideStringArrayBuffer(OdGcDMMWideStringArray* array, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
	{
		OdGcDMMWideStringArray.Buffer* oldBuffer = WideStringArrayBuffer(array);
		// Buffer header layout as used here: int at 0 is the reference count, int at 4 the grow-by
		// value, int at 12 the element count, with element data starting at 16.
		int growBy = *(int*)At(oldBuffer, 4);
		int physicalLength = len;
		if (!force_size)
		{
			if (growBy > 0)
			{
				// Example with growBy 8 and len 20, where 20 also exceeds the int at offset 8: 20
				// doubles to 40, and the rounding below gives 39 / 8 * 8 = 32.
				if (len > *(int*)At(oldBuffer, 8) && len > growBy)
					physicalLength = len << 1;
				else
					physicalLength = growBy + len;
				// Integer division rounds (physicalLength - 1) down to a multiple of growBy; with
				// growBy 8 and len 5 the sum 13 becomes 12 / 8 * 8 = 8.
				physicalLength = (physicalLength - 1) / growBy * growBy;
			}
			else
			{
				physicalLength = *(int*)At(oldBuffer, 12);
				// A non-positive growBy is a percentage of the current count: count 10 with growBy
				// -50 adds 10 * -50 / -100 = 5, giving 15.
				physicalLength = physicalLength * growBy / -100 + physicalLength;
				// The percentage step never goes below the requested len.
				physicalLength = Math.Max(physicalLength, len);
			}
		}
		OdGcDMMWideStringArray.Buffer* newBuffer = WideStringArrayBufferAllocate(physicalLength, growBy);
		// Only min(count, len) elements are copied, so shrinking drops the tail, and that number
		// becomes the new buffer's count.
		int count = Math.Min(*(int*)At(oldBuffer, 12), len);
		byte* source = At(oldBuffer, 16);
		byte* destination = At(newBuffer, 16);
		for (int index = 0; index < count; index++)
			CopyConstructWideString((GcDMMWideString*)(destination + index * 12), (GcDMMWideString*)(source + index * 12));
		*(int*)At(newBuffer, 12) = count;
		*(byte**)array = destination;
		// The old buffer is released only after the loop, because copy construction still reads
		// its elements.
		WideStringArrayBufferRelease(oldBuffer);
	}

	internal static GcDMMWideString* GetWideStringArrayData(OdGcDMMWideStringArray* array)
	{
		return WideStringArrayBeginNonConst(array);
	}

	internal static OdGcDMMWideStringArray* ClearWideStringArray(OdGcDMMWideStringArray* array)
	{
		GcDMMWideString* end = WideStringArrayEndNonConst(array);
		// Erasing from begin to end removes every element; the same array is returned for
		// chaining.
		WideStringArrayErase(array, WideStringArrayBeginNonConst(array), end);
		return array;
	}

	internal static void SetPlotPropertiesId(GcDMMEPlotProperties* properties, char* id)
	{
		// The id string pointer lives at offset 4 of the properties record; any previous copy is
		// deleted before the new copy is stored.
		char** field = (char**)At(properties, 4);
		if (*field != null)
			delete(*field, 2u);
		*field = CopyWideString(id);
	}

	/// <summary>
	/// The first int of a buffer header is its reference count; this adds one holder.
	/// </summary>
	internal static void AddRefPlotPropertyBuffer(OdGcDMMEPlotPropertyArray.Buffer* buffer)
	{
		*(int*)buffer = *(int*)buffer + 1;
	}

	internal static void DestroyXmlAttribute(GcDMMXMLAttribute* attribute)
	{
		// An XML attribute is four string pointers at offsets 0, 4, 8 and 12; each non-null one is
		// freed, but the pointers are not reset.
		for (int offset = 0; offset < 16; offset += 4)
		{
			char* text = *(char**)At(attribute, offset);
			if (text != null)
				OperatorDelete(text);
		}
	}

	internal static void* DeleteXmlAttribute(GcDMMXMLAttribute* attribute, uint flags)
	{
		DestroyXmlAttribute(attribute);
		// Bit 0 of flags decides whether the 16-byte record itself is freed after its strings; the
		// same address is returned either way.
		if ((flags & 1u) != 0u)
			delete(attribute, 16u);
		return attribute;
	}

	internal static void DestructXmlAttribute(GcDMMXMLAttribute* pObject)
	{
		DestroyXmlAttribute(pObject);
	}

	internal static void DestructXmlAttribute(GcDMMXMLAttribute* objects, int numObjects)
	{
		// Destroys the records last to first with a 16-byte stride; zero or negative counts do
		// nothing.
		for (int index = numObjects - 1; index >= 0; index--)
			DestroyXmlAttribute((GcDMMXMLAttribute*)At(objects, index * 16));
	}

	internal static GcDMMXMLAttribute* XmlAttributeBufferData(OdGcDMMXMLAttributeArray.Buffer* buffer)
	{
		return (GcDMMXMLAttribute*)At(buffer, 16);
	}

	internal static OdGcDMMXMLAttributeArray.Buffer* XmlAttributeArrayBuffer(OdGcDMMXMLAttributeArray* array)
	{
		// The header is the 16 bytes just before the data pointer held in the array's first word.
		return (OdGcDMMXMLAttributeArray.Buffer*)(*(byte**)array - 16);
	}

	internal static void ReleaseXmlAttributeArrayBuffer(OdGcDMMXMLAttributeArray* array)
	{
		XmlAttributeArrayBufferRelease(XmlAttributeArrayBuffer(array));
	}

	internal static void* DeletePlotProperty(GcDMMEPlotProperty* property, uint flags)
	{
		ClearPlotProperty(property);
		// Plot property records are 24 bytes; bit 0 of flags frees the record after
		// ClearPlotProperty.
		if ((flags & 1u) != 0u)
			delete(property, 24u);
		return property;
	}

	internal static void DestructPlotProperty(GcDMMEPlotProperty* pObject)
	{
		ClearPlotProperty(pObject);
	}

	internal static void DestructPlotProperty(GcDMMEPlotProperty* objects, int numObjects)
	{
		for (int index = numObjects - 1; index >= 0; index--)
			ClearPlotProperty((GcDMMEPlotProperty*)At(objects, index * 24));
	}

	internal static GcDMMEPlotProperty* PlotPropertyBufferData(OdGcDMMEPlotPropertyArray.Buffer* buffer)
	{
		return (GcDMMEPlotProperty*)At(buffer, 16);
	}

	internal static OdGcDMMEPlotPropertyArray.Buffer* PlotPropertyArrayBuffer(OdGcDMMEPlotPropertyArray* array)
	{
		return (OdGcDMMEPlotPropertyArray.Buffer*)(*(byte**)array - 16);
	}

	internal static void ReleasePlotPropertyArrayBuffer(OdGcDMMEPlotPropertyArray* array)
	{
		PlotPropertyArrayBufferRelease(PlotPropertyArrayBuffer(array));
	}

	internal static void AddRefWideStringBuffer(OdGcDMMWideStringArray.Buffer* buffer)
	{
		*(int*)buffer = *(int*)buffer + 1;
	}

	internal static void FreeWideString(char* pwsz)
	{
		// Null is accepted and ignored.
		if (pwsz != null)
			OperatorDelete(pwsz);
	}

	internal static void FreeWideString(GcDMMWideString* value)
	{
		// A wide string record keeps its text pointer at offset 4 and an int at offset 8; offset 0
		// is not touched.
		char* text = *(char**)At(value, 4);
		if (text != null)
			OperatorDelete(text);
		*(char**)At(value, 4) = null;
		*(int*)At(value, 8) = 0;
	}

	internal static void ClearWideString(GcDMMWideString* value)
	{
		// Reaches the same end state as FreeWideString: text freed, pointer null, the int at
		// offset 8 zero.
		char* text = *(char**)At(value, 4);
		if (text != null)
		{
			OperatorDelete(text);
			*(char**)At(value, 4) = null;
			*(int*)At(value, 8) = 0;
		}
		*(int*)At(value, 8) = 0;
	}

	internal static GcDMMWideString* WideStringBufferData(OdGcDMMWideStringArray.Buffer* buffer)
	{
		return (GcDMMWideString*)At(buffer, 16);
	}

	internal static OdGcDMMWideStringArray.Buffer* WideStringArrayBuffer(OdGcDMMWideStringArray* array)
	{
		return (OdGcDMMWideStringArray.Buffer*)(*(byte**)array - 16);
	}

	internal static void ReleaseWideStringArrayBuffer(OdGcDMMWideStringArray* array)
	{
		WideStringArrayBufferRelease(WideStringArrayBuffer(array));
	}

	internal static int GetNodeKind(GcDMMNode* node)
	{
		// A node stores its kind as an int at offset 0 and its name pointer at offset 4.
		return *(int*)node;
	}

	internal static char* GetNodeName(GcDMMNode* node)
	{
		return *(char**)At(node, 4);
	}

	internal static void DestroyNode(GcDMMNode* node)
	{
		// Frees the name but leaves the pointer set; InitNode is what zeroes both fields.
		char* name = *(char**)At(node, 4);
		if (name != null)
			OperatorDelete(name);
	}

	internal static GcDMMNode* InitNode(GcDMMNode* node)
	{
		*(int*)node = 0;
		*(char**)At(node, 4) = null;
		return node;
	}

	internal static NordaRia.Publishing.MgDwfMetadataManagerReactor* DetachMetadataManagerReactor(MgDwfMetadataManagerReactorPtr* holder)
	{
		// Returns the stored reactor pointer and clears the holder, so the holder no longer refers
		// to it.
		NordaRia.Publishing.MgDwfMetadataManagerReactor* reactor = *(NordaRia.Publishing.MgDwfMetadataManagerReactor**)holder;
		*(NordaRia.Publishing.MgDwfMetadataManagerReactor**)holder = null;
		return reactor;
	}

	internal static int GetReferenceCount(MgDwfMetadataManagerReactorRxImpl* obj)
	{
		// The reference counter sits at offset 12 of the object.
		return RefCounterValue((OdRefCounter*)At(obj, 12));
	}

	internal static void AddReference(MgDwfMetadataManagerReactorRxImpl* obj)
	{
		IncrementRefCounter((OdRefCounter*)At(obj, 12));
	}

	[SecuritySafeCritical]
	internal static NordaRia.Publishing.Publisher GetPublisher(PublisherRoot* holder)
	{
		// The holder's first word must be an IntPtr produced by GCHandle.ToIntPtr in
		// InitPublisherHandle; reading it before init or after FreePublisherHandle is invalid.
		return (NordaRia.Publishing.Publisher)GCHandle.FromIntPtr(new IntPtr(*(void**)holder)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static PublisherRoot* SetPublisher(PublisherRoot* holder, NordaRia.Publishing.Publisher t)
	{
		// Replaces the target of the existing handle instead of allocating a new one, so the value
		// stored in the holder stays the same.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)holder));
		handle.Target = t;
		return holder;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void FreePublisherHandle(PublisherRoot* holder)
	{
		// After freeing, the holder is nulled so it does not keep a stale handle value.
		GCHandle.FromIntPtr(new IntPtr(*(void**)holder)).Free();
		*(void**)holder = null;
	}

	internal static PublisherRoot* InitPublisherHandle(PublisherRoot* holder, NordaRia.Publishing.Publisher t)
	{
		*(void**)holder = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
		return holder;
	}

	/// <summary>
	/// Stores pObject into the holder without looking at the mode argument or at any pointer
	/// already stored there.
	/// </summary>
	internal static MgDwfMetadataManagerReactorPtr* AttachMetadataManagerReactor(MgDwfMetadataManagerReactorPtr* holder, NordaRia.Publishing.MgDwfMetadataManagerReactor* pObject, OdRxObjMod mode)
	{
		*(NordaRia.Publishing.MgDwfMetadataManagerReactor**)holder = pObject;
		return holder;
	}

	internal static void FreeMemory(void* p)
	{
		odrxFree(p);
	}

	internal static void* AllocateMemory(uint s)
	{
		return odrxAlloc(s);
	}

	internal static void FreeStubMemory(void* p)
	{
		odrxFree(p);
	}

	internal static OdDbStub* GetObjectStub(OdDbObjectId* id)
	{
		// An object id's first word is its stub pointer.
		return *(OdDbStub**)id;
	}

	/// <summary>
	/// The sheet and entity reactor callbacks here take no action.
	/// </summary>
	internal static void OnBeginSheet(GcDMMReactor* reactor, GcDMMSheetReactorInfo* pInfo)
	{
	}

	internal static void OnBeginEntity(GcDMMReactor* reactor, GcDMMEntityReactorInfo* pInfo)
	{
	}

	internal static void OnEndEntity(GcDMMReactor* reactor, GcDMMEntityReactorInfo* pInfo)
	{
	}

	internal static void OnEndSheet(GcDMMReactor* reactor, GcDMMSheetReactorInfo* pInfo)
	{
	}

	internal static void ReleaseResourceInfoArrayBuffer(OdGcDMMResourceInfoArray* array)
	{
		ResourceInfoArrayBufferRelease(ResourceInfoArrayBuffer(array));
	}

	internal static void AddRefResourceInfoBuffer(OdGcDMMResourceInfoArray.Buffer* buffer)
	{
		*(int*)buffer = *(int*)buffer + 1;
	}

	internal static GcDMMResourceInfo* ResourceInfoBufferData(OdGcDMMResourceInfoArray.Buffer* buffer)
	{
		return (GcDMMResourceInfo*)At(buffer, 16);
	}

	internal static OdGcDMMResourceInfoArray.Buffer* ResourceInfoArrayBuffer(OdGcDMMResourceInfoArray* array)
	{
		return (OdGcDMMResourceInfoArray.Buffer*)(*(byte**)array - 16);
	}

	internal static GcDMMResourceInfo* ResourceInfoArrayData(OdGcDMMResourceInfoArray* array)
	{
		return *(GcDMMResourceInfo**)array;
	}

	internal static void ReleaseResourceInfoReallocator(OdGcDMMResourceInfoArray.reallocator* reallocator)
	{
		// A zero byte at offset 4 of the reallocator means it should release the buffer pointer
		// held at offset 0; otherwise nothing is released.
		if (*At(reallocator, 4) == 0)
			ResourceInfoArrayBufferRelease(*(OdGcDMMResourceInfoArray.Buffer**)reallocator);
	}

	internal static void DestructResourceInfo(GcDMMResourceInfo* objects, int numObjects)
	{
		for (int index = numObjects - 1; index >= 0; index--)
			DestroyResourceInfo(ResourceAt(objects, index));
	}

	internal static void DestructResourceInfo(GcDMMResourceInfo* pObject)
	{
		DestroyResourceInfo(pObject);
	}

	internal static void ConstructResourceInfo(GcDMMResourceInfo* pObject)
	{
		*(char**)pObject = null;
		*(char**)At(pObject, 4) = null;
		*(char**)At(pObject, 8) = null;
	}

	internal static void ConstructResourceInfo(GcDMMResourceInfo* pObject, GcDMMResourceInfo* value)
	{
		InitResourceInfo(pObject, value);
	}

	internal static void MoveResourceInfos(GcDMMResourceInfo* pDestination, GcDMMResourceInfo* pSource, int numObjects)
	{
		// Overlap test: copying forward when the destination starts inside the source range would
		// overwrite source elements before they are read.
		if (pDestination > pSource && (byte*)pDestination < (byte*)pSource + (uint)(numObjects * 12))
		{
			// Example: source at address 0, destination at 12 and three records; copying indexes
			// 2, 1, 0 reads each source record before it is overwritten.
			for (int index = numObjects - 1; index >= 0; index--)
				AssignResourceInfo(ResourceAt(pDestination, index), ResourceAt(pSource, index));
			return;
		}
		CopyResourceInfos(pDestination, pSource, numObjects);
	}

	/// <summary>
	/// Same growth and copy steps as CopyWideStringArrayBuffer, using 12-byte resource info
	/// records, which InitResourceInfo initializes from each old element.
	/// </summary>
	internal static void CopyResourceInfoArrayBuffer(OdGcDMMResourceInfoArray* array, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
	{
		OdGcDMMResourceInfoArray.Buffer* oldBuffer = ResourceInfoArrayBuffer(array);
		int growBy = *(int*)At(oldBuffer, 4);
		int physicalLength = len;
		if (!force_size)
		{
			if (growBy > 0)
			{
				if (len > *(int*)At(oldBuffer, 8) && len > growBy)
					physicalLength = len << 1;
				else
					physicalLength = growBy + len;
				physicalLength = (physicalLength - 1) / growBy * growBy;
			}
			else
			{
				physicalLength = *(int*)At(oldBuffer, 12);
				physicalLength = physicalLength * growBy / -100 + physicalLength;
				physicalLength = Math.Max(physicalLength, len);
			}
		}
		OdGcDMMResourceInfoArray.Buffer* newBuffer = ResourceInfoArrayBufferAllocate(physicalLength, growBy);
		int count = Math.Min(*(int*)At(oldBuffer, 12), len);
		GcDMMResourceInfo* source = (GcDMMResourceInfo*)At(oldBuffer, 16);
		GcDMMResourceInfo* destination = (GcDMMResourceInfo*)At(newBuffer, 16);
		for (int index = 0; index < count; index++)
			InitResourceInfo(ResourceAt(destination, index), ResourceAt(source, index));
		*(int*)At(newBuffer, 12) = count;
		*(GcDMMResourceInfo**)array = destination;
		ResourceInfoArrayBufferRelease(oldBuffer);
	}

	internal static void ConstructResourceInfos(GcDMMResourceInfo* pDestination, int numObjects, GcDMMResourceInfo* value)
	{
		// Fills numObjects slots with copies of value, last to first.
		for (int index = numObjects - 1; index >= 0; index--)
			InitResourceInfo(ResourceAt(pDestination, index), value);
	}

	internal static void CopyResourceInfos(GcDMMResourceInfo* pDestination, GcDMMResourceInfo* pSource, int numObjects)
	{
		for (int index = 0; index < numObjects; index++)
			AssignResourceInfo(ResourceAt(pDestination, index), ResourceAt(pSource, index));
	}

	internal static void* DeleteResourceInfo(GcDMMResourceInfo* info, uint flags)
	{
		DestroyResourceInfo(info);
		// Bit 0 of flags frees the 12-byte record after its strings are released.
		if ((flags & 1u) != 0u)
			delete(info, 12u);
		return info;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CanUseRealloc()
	{
		// Reports false unconditionally.
		return false;
	}

	internal static void ConstructResourceInfos(GcDMMResourceInfo* pDestination, GcDMMResourceInfo* pSource, int numObjects)
	{
		for (int index = 0; index < numObjects; index++)
			InitResourceInfo(ResourceAt(pDestination, index), ResourceAt(pSource, index));
	}

	internal static GcDMMResourceInfo* InitResourceInfo(GcDMMResourceInfo* info, GcDMMResourceInfo* src)
	{
		// The three pointers are nulled first, so AssignResourceInfo's frees see null instead of
		// uninitialized memory.
		InitResourceInfo(info);
		return AssignResourceInfo(info, src);
	}

	internal static void SetResourceRole(GcDMMResourceInfo* info, char* role)
	{
		ReplaceWideString((char**)info, role);
	}

	internal static void SetResourceMime(GcDMMResourceInfo* info, char* mime)
	{
		ReplaceWideString((char**)At(info, 4), mime);
	}

	internal static void SetResourcePath(GcDMMResourceInfo* info, char* path)
	{
		ReplaceWideString((char**)At(info, 8), path);
	}

	internal static GcDMMResourceInfo* AssignResourceInfo(GcDMMResourceInfo* info, GcDMMResourceInfo* src)
	{
		// Self-assignment guard: without it SetResourceRole would free the role and then copy from
		// the memory it just freed.
		if (info == src)
			return info;
		SetResourceRole(info, *(char**)src);
		SetResourceMime(info, *(char**)At(src, 4));
		SetResourcePath(info, *(char**)At(src, 8));
		return info;
	}

	/// <summary>
	/// The Replace helpers behave the same as the matching Set helpers, each replacing one string
	/// field with a fresh copy.
	/// </summary>
	internal static void ReplaceResourcePath(GcDMMResourceInfo* info, char* path)
	{
		ReplaceWideString((char**)At(info, 8), path);
	}

	internal static void ReplaceResourceMime(GcDMMResourceInfo* info, char* mime)
	{
		ReplaceWideString((char**)At(info, 4), mime);
	}

	internal static void ReplaceResourceRole(GcDMMResourceInfo* info, char* role)
	{
		ReplaceWideString((char**)info, role);
	}

	internal static void DestroyResourceInfo(GcDMMResourceInfo* info)
	{
		// Frees the role, mime and path strings at offsets 0, 4 and 8 without nulling the
		// pointers.
		for (int offset = 0; offset < 12; offset += 4)
		{
			char* text = *(char**)At(info, offset);
			if (text != null)
				OperatorDelete(text);
		}
	}

	internal static GcDMMResourceInfo* InitResourceInfo(GcDMMResourceInfo* info)
	{
		*(char**)info = null;
		*(char**)At(info, 4) = null;
		*(char**)At(info, 8) = null;
		return info;
	}

	internal static void ConstructPlotProperties(GcDMMEPlotProperty* pDestination, int numObjects, GcDMMEPlotProperty* value)
	{
		// Fills numObjects 24-byte slots with copies of value, last to first.
		for (int index = numObjects - 1; index >= 0; index--)
			InitPlotProperty((GcDMMEPlotProperty*)At(pDestination, index * 24), value);
	}

	internal static void ReleasePlotPropertyReallocator(OdGcDMMEPlotPropertyArray.reallocator* reallocator)
	{
		if (*At(reallocator, 4) == 0)
			PlotPropertyArrayBufferRelease(*(OdGcDMMEPlotPropertyArray.Buffer**)reallocator);
	}

	/// <summary>
	/// Builds a 256-entry uint lookup table directly in crc's memory. getGcadCertFactor is called
	/// once with null to get the factor count and again to fill the buffer, and the factors are
	/// then folded into the polynomial.
	/// </summary>
	internal static void InitCertCrcTable(GcadCertCRC* crc)
	{
		uint polynomial = 0u;
		int factorLength = getGcadCertFactor(null);
		byte* factors = (byte*)OperatorNew((uint)(factorLength + 1));
		getGcadCertFactor(factors);
		for (int index = 0; index < factorLength; index++)
			polynomial |= (uint)(index << (31 - factors[index]));
		uint* table = (uint*)crc;
		for (int entry = 0; entry < 256; entry++)
		{
			uint value = (uint)entry;
			for (int bit = 0; bit < 8; bit++)
				value = (value & 1u) != 0u ? (value >> 1) ^ polynomial : value >> 1;
			table[entry] = value;
		}
		if (factors != null)
			delete(factors, 1u);
	}

	internal static GcadCertCRC* CreateCertCrc(GcadCertCRC* crc)
	{
		InitCertCrcTable(crc);
		return crc;
	}

	internal static uint UpdateCertCrc(GcadCertCRC* crc, uint cert, byte* buf, uint len)
	{
		// A null buffer returns 0 regardless of cert.
		if (buf == null)
			return 0u;
		uint* table = (uint*)crc;
		// Inverting on entry and exit means the previous return value can be passed back as cert
		// to continue a CRC across chunks, starting from 0.
		cert = ~cert;
		for (uint index = 0u; index < len; index++)
			cert = table[(buf[index] ^ cert) & 255u] ^ (cert >> 8);
		return ~cert;
	}

	internal static void InitApplication(ApMgModule* module)
	{
		NordaRia.ApplicationServices.Application.Initialize();
		NordaRia.ApplicationServices.DotNetLoader.Initialize();
	}

	internal static void UnloadApplication(ApMgModule* module)
	{
		// Teardown runs in the reverse order of InitApplication.
		NordaRia.ApplicationServices.DotNetLoader.Terminate();
		NordaRia.ApplicationServices.Application.CleanUp();
	}

	internal static OdRx.AppRetCode OnApplicationMessage(ApMgModule* module, OdRx.AppMsgCode msg, void* pkt)
	{
		// Every message is accepted with eRetOK.
		return OdRx.AppRetCode.eRetOK;
	}

	internal static OdRxModule* odrxCreateModuleObject(HINSTANCE__** hModule)
	{
		// The module object is cached in bhv: the first call builds it from the handle and nulls
		// the caller's handle, and later calls return the cached object.
		if (bhv == null)
		{
			bhv = (OdRxModule*)CreateRxModule(*hModule);
			*hModule = null;
		}
		return bhv;
	}

	/// <summary>
	/// Writes fixed API version numbers 3, 5, 0 and 0 to the four outputs.
	/// </summary>
	internal static void odrxGetAPIVersion(int* nMajorVersion, int* nMinorVersion, int* nMajorBuildVersion, int* nMinorBuildVersion)
	{
		*nMajorVersion = 3;
		*nMinorVersion = 5;
		*nMajorBuildVersion = 0;
		*nMinorBuildVersion = 0;
	}

	internal static void* GetModuleSystemData(ApMgDynamicModuleImpl* module)
	{
		// The module record keeps its reference count at offset 8 and system data at offset 12.
		return *(void**)At(module, 12);
	}

	internal static int GetModuleReferenceCount(ApMgDynamicModuleImpl* module)
	{
		return *(int*)At(module, 8);
	}

	/// <summary>
	/// Decrements the count at offset 8; nothing here frees the module when it reaches zero.
	/// </summary>
	internal static void ReleaseModuleReference(ApMgDynamicModuleImpl* module)
	{
		*(int*)At(module, 8) = *(int*)At(module, 8) - 1;
	}

	internal static void AddModuleReference(ApMgDynamicModuleImpl* module)
	{
		*(int*)At(module, 8) = *(int*)At(module, 8) + 1;
	}

	internal static void FreeModuleMemory(void* p)
	{
		odrxFree(p);
	}

	internal static void* AllocateModuleMemory(uint s)
	{
		return odrxAlloc(s);
	}

	internal static void DestroyModule(ApMgDynamicModuleImpl* module)
	{
		DestructRxModule((OdRxExtendModule*)module);
	}

	internal static void DestroyApplicationModule(ApMgModule* module)
	{
		DestructRxModule((OdRxExtendModule*)module);
	}

	internal static void FreeApplicationModuleMemory(void* p)
	{
		odrxFree(p);
	}

	internal static int FormatDistance(double v, int unit, int prec, NativeArrays.ResultStringBuffer* buf)
	{
		// The buffer is passed as 1024 chars, and the formatter's return code is passed through;
		// FormatAngle, FormatRawAngle and FindFile follow the same pattern.
		return gcdbRToS(v, unit, prec, (char*)buf, 1024u);
	}

	internal static int FormatAngle(double v, int unit, int prec, NativeArrays.ResultStringBuffer* buf)
	{
		return gcdbAngToS(v, unit, prec, (char*)buf, 1024u);
	}

	internal static int FormatRawAngle(double v, int unit, int prec, NativeArrays.ResultStringBuffer* buf)
	{
		return gcdbRawAngToS(v, unit, prec, (char*)buf, 1024u);
	}

	internal static int FindFile(char* pszName, NativeArrays.ResultStringBuffer* buf)
	{
		return gcedFindFile(pszName, (char*)buf, 1024u);
	}

	internal static int HRESULT_FROM_WIN32(uint x)
	{
		// Zero and negative values pass through unchanged; a positive code keeps its low 16 bits
		// and gets the failure bit and Win32 facility, so 5 becomes 0x80070005, which is
		// -2147024891.
		if ((int)x <= 0)
			return (int)x;
		return (int)(x & 65535u | 2147942400u);
	}

	internal static int MultiplyWithOverflowCheck(uint* piResult, uint iLeft, uint iRight)
	{
		// The product is computed in 64 bits: 65536 * 65536 = 4294967296 exceeds uint.MaxValue, so
		// a fixed negative failure code is returned and *piResult is left unchanged.
		ulong product = (ulong)iLeft * iRight;
		if (product > uint.MaxValue)
			return -2147024362;
		*piResult = (uint)product;
		return 0;
	}

	/// <summary>
	/// Same check and results as MultiplyWithOverflowCheck.
	/// </summary>
	internal static int MultiplySize(uint* piResult, uint iLeft, uint iRight)
	{
		ulong product = (ulong)iLeft * iRight;
		if (product > uint.MaxValue)
			return -2147024362;
		*piResult = (uint)product;
		return 0;
	}

	internal static void RaiseStructuredException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		// Raises the exception with no arguments.
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
	}

	internal static void ConstructCriticalSection(ATL.CComCriticalSection* section)
	{
	}

	internal static int InitCriticalSection(ATL.CComCriticalSection* section)
	{
		int result = 0;
		// Zero spin count and flags; failure converts GetLastError through HRESULT_FROM_WIN32, and
		// success returns 0.
		if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)section, 0u, 0u) == 0)
			result = HRESULT_FROM_WIN32(GetLastError());
		return result;
	}

	internal static int TermCriticalSection(ATL.CComCriticalSection* section)
	{
		// Returns 0 unconditionally after deleting the section.
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
		return 0;
	}

	internal static HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* module)
	{
		// The instance handle is read from offset 4 of the module record.
		return *(HINSTANCE__**)At(module, 4);
	}

	internal static void* AllocateFromHeap(ATL.CWin32Heap* heap, uint nBytes)
	{
		// The heap handle is read from offset 4 of the heap object and allocated from with flags
		// 0.
		return HeapAlloc(*(void**)At(heap, 4), 0u, nBytes);
	}
}
