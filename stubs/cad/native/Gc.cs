// Stand-in for the CAD core's natives: the host's (Gc*) classes and functions: session contexts, the editor object,
// input points and point filter results, DWF metadata (plot properties, wide strings, nodes), sheet-set entries, plot objects.
using System;
using System.Collections.Generic;
using NordaRia.Runtime;

internal struct ApMgModule { }
internal struct Gc3dDwfNavTreeNode { }
internal struct GcadCertCRC { }
internal struct GcApProfileManagerReactor { }
// public: named in the signature of a public constructor (StatusBar)
public struct GcApStatusBar { }
internal struct GcDbViewTableRecord { }
internal struct GcDMMEntityReactorInfo { }
internal struct GcDMMEPlotProperties { }
internal struct GcDMMEPlotProperty { }
internal struct GcDMMEPlotPropertyArray { }
internal struct GcDMMNode { }
internal struct GcDMMReactor { }
internal struct GcDMMResourceInfo { }
internal struct GcDMMSheetReactorInfo { }
internal struct GcDMMWideString { }
internal struct GcDMMWideStringArray
{
	internal struct reallocator { }
}
internal struct GcDMMXMLAttribute { }
internal struct GcEdInputContextReactor { }
internal struct GcEdInputPoint { }
internal struct GcEdInputPointFilter { }
internal struct GcEdInputPointFilterResult { }
internal struct GcEdInputPointMonitor { }
internal struct GcEdInputPointMonitorResult { }
// public: its DragStatus and GcMgJig are named in protected members of the public jig classes
public struct GcEdJig
{
	public enum DragStatus { kModeless = -17, kNoChange = -6, kCancel = -4, kOther = -3, kNull = -1, kNormal = 0, kKW1 = 1 }
}
internal struct GcEdSelectionSetService { }
internal struct GcEdSSGetFilter { }
internal struct GcEdSSGetFilter2 { }
internal struct GcMgDrawJig { }
internal struct GcMgEntityJig { }
internal struct GcMgInputContextReactor { }
public struct GcMgJig { }
internal struct GcMgPalette { }
internal struct GcMgPaletteSet { }
internal struct GcMgPointFilter { }
internal struct GcMgPointMonitor { }
internal struct GcPane { }
internal struct GCPL_PREVIEWENDPLOT { }
internal struct GcPlDSDData { }
internal struct GcPlDSDEntry { }
internal struct GcPlPlotConfig { }
internal struct GcPlPlotConfigInfo { }
internal struct GcPlPlotEngine { }
internal struct GcPlPlotFactory { }
internal struct GcPlPlotInfo { }
internal struct GcPlPlotInfoValidator { }
internal struct GcPlPlotLogger { }
internal struct GcPlPlotPageInfo { }
internal struct GcPlPlotProgress
{
	internal enum PlotCancelStatus { }
	internal enum SheetCancelStatus { }
}
internal struct GcPlPlotProgressDialog { }
internal struct GcPlPlotReactor
{
	internal enum PlotType { }
}
internal struct GcStatusBarItem { }
internal struct GcStatusBarItemObj { }
internal struct GcTrayItemBubbleWindowControl { }
internal struct GcTrayItemObj { }
internal struct resbuf { }

internal unsafe partial class Module1
{
	// session contexts: one for the document manager, one per document
	private static CHcSessionContext* s_docMgrCtx;
	private static readonly Dictionary<IntPtr, IntPtr> s_docCtx = new Dictionary<IntPtr, IntPtr>();
	private static CHcSystem* s_system;
	private static OdEditorImpl* s_editor;

	internal static CHcSessionContext* gDocMgrCtx()
	{
		if (s_docMgrCtx == null)
			s_docMgrCtx = (CHcSessionContext*)NativeHeap.Alloc(16u);
		return s_docMgrCtx;
	}

	// the context of the current document, null when there is none
	internal static CHcSessionContext* gCurDocCtx()
	{
		GcApDocument* doc = gcapCurDocument();
		if (doc == null)
			return null;
		lock (s_docCtx)
		{
			if (!s_docCtx.TryGetValue((IntPtr)doc, out IntPtr ctx))
			{
				ctx = (IntPtr)NativeHeap.Alloc(16u);
				*(int*)ctx = (int)doc;
				s_docCtx[(IntPtr)doc] = ctx;
			}
			return (CHcSessionContext*)ctx;
		}
	}

	internal static CHcSystem* HcSystemInstance()
	{
		if (s_system == null)
			s_system = (CHcSystem*)NativeHeap.Alloc(16u);
		return s_system;
	}

	// the editor object; its first byte is the "close vetoed" flag
	internal static OdEditorImpl* odedEditor()
	{
		if (s_editor == null)
			s_editor = (OdEditorImpl*)NativeHeap.Alloc(16u);
		return s_editor;
	}

	internal static void SetEditorCloseVetoed(OdEditorImpl* editor, bool veto)
	{
		*(byte*)editor = (byte)(veto ? 1 : 0);
	}

	// DBMOD values pushed per document (popDbmod restores the last one)
	private static readonly Dictionary<IntPtr, Stack<int>> s_dbmod = new Dictionary<IntPtr, Stack<int>>();

	/// <summary>
	/// Only drops the saved value and reports OK; no DBMOD value is set from it here. The host's
	/// popDbmod restores DBMOD to the value that was pushed.
	/// </summary>
	internal static ErrorStatus DocumentPopDbmod(GcApDocument* doc)
	{
		lock (s_dbmod)
		{
			if (!s_dbmod.TryGetValue((IntPtr)doc, out Stack<int> saved) || saved.Count == 0)
				return ErrorStatus.NotApplicable;
			saved.Pop();
			return ErrorStatus.OK;
		}
	}

	// GcEdInputPoint: document @0, draw context @4, point computed @8, history @12, osnap mask @16, osnap overrides @20,
	// tooltip @24, then the points: last @32, raw @56, gripped @80, cartesian snapped @104, osnapped @128, computed @152.
	internal static GcApDocument* InputPointDocument(GcEdInputPoint* p) => (GcApDocument*)*(int*)p;
	internal static IntPtr InputPointDrawContext(GcEdInputPoint* p) => new IntPtr(*(int*)((byte*)p + 4));
	internal static bool InputPointIsComputed(GcEdInputPoint* p) => *(int*)((byte*)p + 8) != 0;
	internal static int InputPointHistory(GcEdInputPoint* p) => *(int*)((byte*)p + 12);
	internal static int InputPointOsnapOverrides(GcEdInputPoint* p) => *(int*)((byte*)p + 20);
	internal static int InputPointOsnapMask(GcEdInputPoint* p) => *(int*)((byte*)p + 16);
	internal static double* InputPointGrippedPoint(GcEdInputPoint* p) => (double*)((byte*)p + 80);
	internal static double* InputPointLastPoint(GcEdInputPoint* p) => (double*)((byte*)p + 32);
	internal static double* InputPointRawPoint(GcEdInputPoint* p) => (double*)((byte*)p + 56);
	internal static double* InputPointCartesianSnappedPoint(GcEdInputPoint* p) => (double*)((byte*)p + 104);
	internal static double* InputPointOsnappedPoint(GcEdInputPoint* p) => (double*)((byte*)p + 128);
	internal static double* InputPointComputedPoint(GcEdInputPoint* p) => (double*)((byte*)p + 152);

	internal static char* InputPointTooltipString(GcEdInputPoint* p)
	{
		char* text = (char*)*(int*)((byte*)p + 24);
		return text != null ? text : EmptyStringChars();
	}

	private static char* EmptyStringChars()
	{
		return (char*)(EmptyStringData() + 16);
	}

	// GcEdInputPointFilterResult: new point @0, tooltip @24, display osnap glyph @28, retry @32
	internal static double* PointFilterResultNewPoint(GcEdInputPointFilterResult* r) => (double*)r;

	internal static char* PointFilterResultTooltipString(GcEdInputPointFilterResult* r)
	{
		char* text = (char*)*(int*)((byte*)r + 24);
		return text != null ? text : EmptyStringChars();
	}

	internal static bool PointFilterResultDisplayOsnapGlyph(GcEdInputPointFilterResult* r) => *(int*)((byte*)r + 28) != 0;
	internal static void PointFilterResultSetDisplayOsnapGlyph(GcEdInputPointFilterResult* r, bool value) => *(int*)((byte*)r + 28) = value ? 1 : 0;
	internal static bool PointFilterResultRetry(GcEdInputPointFilterResult* r) => *(int*)((byte*)r + 32) != 0;
	internal static void PointFilterResultSetRetry(GcEdInputPointFilterResult* r, bool value) => *(int*)((byte*)r + 32) = value ? 1 : 0;

	// exponents of the certificate CRC's polynomial (CRC-32: x^32+x^26+x^23+x^22+x^16+x^12+x^11+x^10+x^8+x^7+x^5+x^4+x^2+x+1)
	private static readonly byte[] s_certFactors = { 0, 1, 2, 4, 5, 7, 8, 10, 11, 12, 16, 22, 23, 26 };

	internal static int getGcadCertFactor(byte* factors)
	{
		if (factors != null)
			for (int i = 0; i < s_certFactors.Length; i++)
				factors[i] = s_certFactors[i];
		return s_certFactors.Length;
	}

	// GcDMMNode: number @0, name @4
	internal static void AssignNodeValue(GcDMMNode* node, int name)
	{
		SetNodeName(node, (char*)name);
	}

	// GcDMMWideString: text @4, length @8 (12 bytes)
	internal static void InitWideString(GcDMMWideString* str)
	{
		*(int*)str = 0;
		*(int*)((byte*)str + 4) = 0;
		*(int*)((byte*)str + 8) = 0;
	}

	internal static void DestructWideString(GcDMMWideString* str)
	{
		ClearWideString(str);
	}

	// copy constructor
	internal static void CopyConstructWideString(GcDMMWideString* str, GcDMMWideString* source)
	{
		InitWideString(str);
		char* text = (char*)*(int*)((byte*)source + 4);
		if (text != null)
			AllocWideString(str, text, (uint)*(int*)((byte*)source + 8));
	}

	internal static void ConstructWideString(GcDMMWideString* str, GcDMMWideString* value)
	{
		CopyConstructWideString(str, value);
	}

	// GcDMMEPlotProperty: name @0, value @4, type @8, units @12, category @16, namespace @20 (24 bytes)
	internal static void InitPlotProperty(GcDMMEPlotProperty* property)
	{
		for (int offset = 0; offset < 24; offset += 4)
			*(int*)((byte*)property + offset) = 0;
	}

	internal static void InitPlotProperty(GcDMMEPlotProperty* property, GcDMMEPlotProperty* value)
	{
		InitPlotProperty(property);
		AssignPlotProperty(property, value);
	}

	internal static void AssignPlotProperty(GcDMMEPlotProperty* property, GcDMMEPlotProperty* source)
	{
		if (property == source)
			return;
		SetPlotPropertyName(property, (char*)*(int*)source);
		SetPlotPropertyValue(property, (char*)*(int*)((byte*)source + 4));
		SetPlotPropertyType(property, (char*)*(int*)((byte*)source + 8));
		SetPlotPropertyUnits(property, (char*)*(int*)((byte*)source + 12));
		SetPlotPropertyCategory(property, (char*)*(int*)((byte*)source + 16));
		char** ns = (char**)((byte*)property + 20);
		char* text = (char*)*(int*)ns;
		if (text != null)
			OperatorDelete(text);
		*(int*)ns = (int)DuplicateWideString((char*)*(int*)((byte*)source + 20));
	}

	internal static void ClearPlotProperty(GcDMMEPlotProperty* property)
	{
		for (int offset = 0; offset < 24; offset += 4)
		{
			char* text = (char*)*(int*)((byte*)property + offset);
			if (text != null)
				OperatorDelete(text);
			*(int*)((byte*)property + offset) = 0;
		}
	}

	// GcDMMEPlotProperties: id @4, properties (array of GcDMMEPlotProperty) @8
	internal static void ClearPlotProperties(GcDMMEPlotProperties* properties)
	{
		char* id = (char*)*(int*)((byte*)properties + 4);
		if (id != null)
			OperatorDelete(id);
		*(int*)((byte*)properties + 4) = 0;
		int data = *(int*)((byte*)properties + 8);
		if (data != 0)
			PlotPropertyArrayBufferRelease((OdGcDMMEPlotPropertyArray.Buffer*)(data - 16));
		*(int*)((byte*)properties + 8) = 0;
	}

	// GcPlDSDEntry and GcPlPlotConfigInfo are 8 bytes of values
	internal static void InitDsdEntry(GcPlDSDEntry* entry)
	{
		*(long*)entry = 0L;
	}

	internal static void InitDsdEntry(GcPlDSDEntry* entry, GcPlDSDEntry* value)
	{
		*(long*)entry = *(long*)value;
	}

	internal static void AssignDsdEntry(GcPlDSDEntry* entry, GcPlDSDEntry* value)
	{
		*(long*)entry = *(long*)value;
	}

	internal static void InitPlotConfigInfo(GcPlPlotConfigInfo* info, GcPlPlotConfigInfo* value)
	{
		*(long*)info = *(long*)value;
	}

	// ~GcPlPlotFactory(), ~GcPlPlotPageInfo(): they own no memory
	internal static void DestructPlotFactory(GcPlPlotFactory* factory)
	{
	}

	internal static void DestructPlotPageInfo(GcPlPlotPageInfo* pageInfo)
	{
	}

	// GcPlPlotEngine::destroy(), GcPlPlotProgressDialog::destroy(): the object deletes itself; it owns no more than its block
	internal static void PlotEngineDestroy(GcPlPlotEngine* engine)
	{
		odrxFree(engine);
	}

	internal static void PlotProgressDialogDestroy(GcPlPlotProgressDialog* dialog)
	{
		odrxFree(dialog);
	}

	// CHcEvent: type @8, value @24 (string when 7, resbuf list @16 when 12, else three doubles)
	internal static void ClearEvent(CHcEvent* ev)
	{
		byte* e = (byte*)ev;
		int type = *(int*)(e + 8);
		if (type == 7)
		{
			char* text = (char*)*(int*)(e + 24);
			if (text != null)
				odutDelBuffer((void**)(e + 24));
		}
		else if (type == 12)
			FreeResbufChain((resbuf*)*(int*)(e + 16));
		*(int*)(e + 16) = 0;
		*(double*)(e + 24) = 0.0;
	}
}
