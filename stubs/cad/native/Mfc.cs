// Stand-in for the CAD core's natives: MFC and the host's UI framework (CWnd, palettes, CArchive, CList/CPlex, CStringArray, Afx exceptions).
// A Windows Forms window gets its CWnd from CWnd::FromHandle; the window classes' default handlers have no window
// procedure to pass the message to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal struct __POSITION { }
internal struct AFX_MSGMAP { }
internal struct CApplicationReactorImpl { }
internal struct CArchive { }
internal struct CBasePane { }
internal struct CDataExchange { }
internal struct CDockablePane { }
internal struct CDockSite { }
internal struct CDocumentReactor { }
internal struct CDumpContext { }
internal struct CGdiObject { }
internal struct CGdUiDockControlBar { }
internal struct CGdUiPalette { }
internal struct CGdUiPaletteSet { }
internal struct CGdUiTabExtensionManager { }
internal struct CHcEvent { }
internal struct CHcSessionContext { }
internal struct CHcSystem { }
internal struct CJigMEntity { }
internal struct CMenu { }
internal struct CMFCRestoredTabInfo { }
internal struct CObject { }
internal struct COleDropTarget { }
internal struct CPane { }
internal struct CPaneDivider { }
internal struct CPaneFrameWnd { }
internal struct CPlex { }
internal struct CPlotReactor { }
internal struct CPoint { }
internal struct CProfileMgrReactorImpl { }
internal struct CRect { }
internal struct CRgn { }
internal struct CSize { }
internal struct CStringArray { }
// CWnd keeps its window handle at offset 32 (m_hWnd).
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWnd
{
	[FieldOffset(32)]
	internal HWND__* m_pHWnd;
}

internal unsafe partial class Module1
{
	// CDockablePane's shared static value (slide steps), 0 until the host sets one
	internal static int* bwz = (int*)NativeHeap.Alloc(4u);

	internal static void AfxThrowInvalidArgException()
	{
		throw new ArgumentException("invalid argument");
	}

	internal static void AfxThrowMemoryException()
	{
		throw new OutOfMemoryException();
	}

	internal static void AfxThrowOleException(int sc)
	{
		throw new COMException("OLE error 0x" + sc.ToString("X8"), sc);
	}

	// CArchiveException causes: 3 = endOfFile
	internal static void AfxThrowArchiveException(int cause, int lpszArchiveName)
	{
		if (cause == 3)
			throw new EndOfStreamException("unexpected end of archive");
		throw new IOException("archive error " + cause);
	}

	// CWnd::FromHandle: 窓ごとに一つの CWnd（ハンドルが壊れるときに解放）
	private static readonly Dictionary<IntPtr, IntPtr> s_cwnds = new Dictionary<IntPtr, IntPtr>();

	internal static CWnd* CWndForHandle(HWND__* hWnd)
	{
		Control control = WindowOf(hWnd);
		if (control == null)
			return null;
		lock (s_cwnds)
		{
			if (s_cwnds.TryGetValue((IntPtr)hWnd, out IntPtr known))
				return (CWnd*)known;
			var wnd = (CWnd*)NativeHeap.Alloc((uint)sizeof(CWnd));
			wnd->m_pHWnd = hWnd;
			s_cwnds.Add((IntPtr)hWnd, (IntPtr)wnd);
			control.HandleDestroyed += (s, e) =>
			{
				lock (s_cwnds)
					s_cwnds.Remove((IntPtr)hWnd);
				NativeHeap.Free(wnd);
			};
			return wnd;
		}
	}

	internal static CWnd* CWndFromHandle(HWND__* hWnd)
	{
		return CWndForHandle(hWnd);
	}

	// CWnd::Default: there is no window procedure to pass the current message to
	internal static int CWndDefault(CWnd* wnd)
	{
		return 0;
	}

	internal static void WndOnShowWindow(CWnd* wnd)
	{
		CWndDefault(wnd);
	}

	/// <summary>
	/// wnd is ignored and focus does not move, whereas MFC's CWnd::SetFocus focuses wnd and returns
	/// the window that had focus before.
	/// </summary>
	internal static CWnd* CWndSetFocus(CWnd* wnd)
	{
		return CWndForHandle(GetFocus());
	}

	// SWP_NOSIZE = 1, SWP_NOMOVE = 2; 重なり順と活性化はそのまま
	internal static int CWndSetWindowPos(CWnd* wnd, CWnd* pWndInsertAfter, int x, int y, int cx, int cy, uint nFlags)
	{
		Control control = WindowOf(wnd != null ? wnd->m_pHWnd : null);
		if (control == null)
			return 0;
		// Only the move and size bits are read, so SWP_SHOWWINDOW and SWP_HIDEWINDOW change
		// nothing here, unlike SetWindowPos, which shows or hides the window.
		control.SetBounds(x, y, cx, cy, ((nFlags & 2u) == 0 ? BoundsSpecified.Location : 0) | ((nFlags & 1u) == 0 ? BoundsSpecified.Size : 0));
		return 1;
	}

	// SW_HIDE = 0, SW_MAXIMIZE = 3, SW_MINIMIZE = 6, SW_RESTORE = 9, ほかは表示するだけ; 前に見えていたかを返す
	internal static int CWndShowWindow(CWnd* wnd, int nCmdShow)
	{
		Control control = WindowOf(wnd != null ? wnd->m_pHWnd : null);
		if (control == null)
			return 0;
		bool wasVisible = control.Visible;
		if (control is Form form && (nCmdShow == 3 || nCmdShow == 6 || nCmdShow == 9))
			form.WindowState = nCmdShow == 3 ? FormWindowState.Maximized : nCmdShow == 6 ? FormWindowState.Minimized : FormWindowState.Normal;
		control.Visible = nCmdShow != 0;
		return wasVisible ? 1 : 0;
	}

	internal static void OleDropTargetOnDragLeave(COleDropTarget* dropTarget, CWnd* pWnd)
	{
	}

	internal static void DockablePaneOnDestroy(CDockablePane* pane)
	{
		CWndDefault((CWnd*)pane);
	}

	internal static void DockBarOnWindowPosChanged(CGdUiDockControlBar* bar, tagWINDOWPOS* lpwndpos)
	{
		CWndDefault((CWnd*)bar);
	}

	internal static void PaletteBaseDestroy(CGdUiPalette* palette)
	{
		CWndDefault((CWnd*)palette);
	}

	internal static void PaletteSetOnSize(CGdUiPaletteSet* paletteSet, uint nType, int cx, int cy)
	{
		CWndDefault((CWnd*)paletteSet);
	}

	internal static void PaletteSetAddContextMenuItems(CGdUiPaletteSet* paletteSet, CMenu* pMenu, int nHitFlag, int nRightClkTab)
	{
	}

	// the palette set keeps no state of its own in the store: loading and saving succeed when there is a store
	internal static int PaletteSetLoad(CGdUiPaletteSet* paletteSet, IUnknown* pUnk)
	{
		return pUnk != null ? 1 : 0;
	}

	internal static int PaletteSetSave(CGdUiPaletteSet* paletteSet, IUnknown* pUnk)
	{
		return pUnk != null ? 1 : 0;
	}

	// message maps of the palette classes: no base map, an entry list holding only the terminator
	private static AFX_MSGMAP* s_paletteMessageMap, s_paletteSetMessageMap;

	private static AFX_MSGMAP* NewMessageMap()
	{
		int* map = (int*)NativeHeap.Alloc(8u);
		map[0] = 0;
		map[1] = (int)NativeHeap.Alloc(24u);
		return (AFX_MSGMAP*)map;
	}

	internal static AFX_MSGMAP* GetThisPaletteMessageMap()
	{
		if (s_paletteMessageMap == null)
			s_paletteMessageMap = NewMessageMap();
		return s_paletteMessageMap;
	}

	internal static AFX_MSGMAP* GetThisPaletteSetMessageMap()
	{
		if (s_paletteSetMessageMap == null)
			s_paletteSetMessageMap = NewMessageMap();
		return s_paletteSetMessageMap;
	}

	// CArchive::Write / Read: the host's archives have no file behind them
	internal static void CArchiveWrite(CArchive* ar, void* lpBuf, uint nMax)
	{
		// Any non-empty write throws with cause 1 (genericException), whereas MFC's
		// CArchive::Write stores the bytes.
		if (nMax != 0u)
			AfxThrowArchiveException(1, 0);
	}

	internal static uint CArchiveRead(CArchive* ar, void* lpBuf, uint nMax)
	{
		// Every read gives 0 bytes and leaves lpBuf untouched, whereas MFC's CArchive::Read copies
		// up to nMax bytes.
		return 0u;
	}

	// CPlex::FreeDataChain: frees the chain of blocks (next block in the first slot)
	internal static void CPlexFreeDataChain(int pBlocks)
	{
		byte* block = (byte*)pBlocks;
		while (block != null)
		{
			byte* next = (byte*)*(int*)block;
			delete(block);
			block = next;
		}
	}

	// CList<uint>::AddTail. List: head @4, tail @8, count @12, free @16, blocks @20, block size @24;
	// node: next @0, prev @4, data @8 (12 bytes); a CPlex block has an 8-byte header.
	internal static __POSITION* CUIntListAddTail(CUIntList* list, uint* newElement)
	{
		byte* self = (byte*)list;
		if (*(int*)(self + 16) == 0)
		{
			int blockSize = *(int*)(self + 24) > 0 ? *(int*)(self + 24) : 10;
			byte* block = (byte*)@new((uint)(8 + blockSize * 12));
			*(int*)block = *(int*)(self + 20);
			*(int*)(self + 20) = (int)block;
			byte* node = block + 8 + (blockSize - 1) * 12;
			for (int i = blockSize - 1; i >= 0; i--, node -= 12)
			{
				*(int*)node = *(int*)(self + 16);
				*(int*)(self + 16) = (int)node;
			}
		}
		byte* newNode = (byte*)*(int*)(self + 16);
		*(int*)(self + 16) = *(int*)newNode;
		byte* tail = (byte*)*(int*)(self + 8);
		*(int*)newNode = 0;
		*(int*)(newNode + 4) = (int)tail;
		*(uint*)(newNode + 8) = *newElement;
		*(int*)(self + 12) += 1;
		if (tail != null)
			*(int*)tail = (int)newNode;
		else
			*(int*)(self + 4) = (int)newNode;
		*(int*)(self + 8) = (int)newNode;
		return (__POSITION*)newNode;
	}

	// CStringArray::SetAtGrow. Array: data @4 (CString slots), size @8, max size @12, grow by @16.
	internal static void CStringArraySetAtGrow(CStringArray* array, int nIndex, ATL.CStringW* newElement)
	{
		byte* self = (byte*)array;
		if (nIndex < 0)
			AfxThrowInvalidArgException();
		int size = *(int*)(self + 8);
		if (nIndex >= size)
		{
			int max = *(int*)(self + 12);
			if (nIndex >= max)
			{
				int growBy = *(int*)(self + 16);
				if (growBy <= 0)
					growBy = Math.Min(1024, Math.Max(4, size / 8));
				int newMax = Math.Max(nIndex + 1, max + growBy);
				int* data = (int*)@new((uint)newMax * 4u);
				int* old = (int*)*(int*)(self + 4);
				for (int i = 0; i < size; i++)
					data[i] = old[i];
				if (old != null)
					delete(old);
				*(int*)(self + 4) = (int)data;
				*(int*)(self + 12) = newMax;
			}
			int* slots = (int*)*(int*)(self + 4);
			for (int i = size; i <= nIndex; i++)
				slots[i] = (int)EmptyCStringChars();
			*(int*)(self + 8) = nIndex + 1;
		}
		CStringAssign((ATL.CStringW*)(*(int*)(self + 4) + nIndex * 4), newElement);
	}

	// destructor of the tray bubble window's control: its five CStrings at 4..20
	internal static void DestructTrayItemBubbleWindowControl(GcTrayItemBubbleWindowControl* control)
	{
		for (int offset = 4; offset <= 20; offset += 4)
			DestructCString((ATL.CStringW*)((byte*)control + offset));
	}
}
