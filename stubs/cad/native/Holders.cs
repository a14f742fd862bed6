// Stand-in for the CAD core's natives: the global helpers that managed files call through the Globals and NordaRia.GcRuntime holders
// (operator delete and the release of OdArray buffers).
internal static unsafe class Globals
{
	internal static void delete(void* p, int size)
	{
		Module1.delete(p, (uint)size);
	}

	// releases the buffer of an OdPlPlotConfigInfoArray
	internal static void ReleaseArrayBuffer(int buffer)
	{
		Module1.ReleasePlotConfigInfoBuffer(buffer);
	}
}

namespace NordaRia
{
	// OdGcDsdEntryArray (OdGcPlDSDEntryArray) operations for DsdEntryCollection
	internal static unsafe class GcRuntime
	{
		internal static void Release(int buffer)
		{
			Module1.DsdEntryArrayBufferRelease((void*)buffer);
		}

		internal static void Delete(void* p, uint size)
		{
			Module1.delete(p, size);
		}

		internal static GcPlDSDEntry* Begin(OdGcPlDSDEntryArray* array)
		{
			return Module1.DsdEntryArrayBeginNonConst(array);
		}

		internal static GcPlDSDEntry* End(OdGcPlDSDEntryArray* array)
		{
			return Module1.DsdEntryArrayEndNonConst(array);
		}

		internal static GcPlDSDEntry* Erase(OdGcPlDSDEntryArray* array, GcPlDSDEntry* first, GcPlDSDEntry* last)
		{
			return Module1.DsdEntryArrayErase(array, first, last);
		}
	}
}
