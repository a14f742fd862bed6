/*
 * Static helpers that let managed code work directly on native window, pane, rectangle, COM
 * pointer and status-bar/tray objects by reading and writing fields at fixed byte offsets,
 * forwarding to Win32 and COM calls where needed. Managed objects are tied to native structures
 * through GCHandle slots: handles are stored as 32-bit integers, resolved back to their targets,
 * then freed and zeroed. The second half drives module start-up and shutdown. A shared counter
 * (bvw), once-guards and progress flags decide when native uninitialization runs, and a
 * reference-counted monitor lock is created on first use and released when its count returns to
 * zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using NordaRia.Windows;
using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// Reads the interface pointer held in the first four bytes of the smart-pointer slot. A zero
    /// slot raises a COM null-pointer error through _com_issue_error instead of returning null, so
    /// callers only ever see a live pointer.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMElement* GetElementPointer(IXMLDOMElementComPtr* ptr)
    {
        uint element = (uint)(*(int*)ptr);
        if (element == 0)
        {
            _com_issue_error(-2147467261);
        }
        return (MSXML2.IXMLDOMElement*)element;
    }

    /// <summary>
    /// Clears the slot to zero so it reads as empty to GetElementPointer, ComPtrIsNull and
    /// ComPtrIsNotNull. Returns the same pointer so the call can be chained.
    /// </summary>
    internal static unsafe IXMLDOMElementComPtr* InitComPtr(IXMLDOMElementComPtr* ptr)
    {
        *(int*)ptr = 0;
        return ptr;
    }

    /// <summary>
    /// Appends through wcscat_s with a fixed capacity of 260 wide characters, terminator included,
    /// and returns its errno result. The destination must already hold a terminated string, and the
    /// combined text must fit in that capacity.
    /// </summary>
    internal static unsafe int AppendToPathBuffer(NativeArrays.PathStringBuffer* _Destination, char* _Source)
    {
        return wcscat_s((char*)_Destination, 260u, _Source);
    }

    /// <summary>
    /// Any nonzero second argument raises the COM null-pointer error before the slot is even read.
    /// With 0, it returns whether the stored pointer is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ComPtrIsNotNull(IXMLDOMElementComPtr* ptr, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)ptr != 0;
    }

    /// <summary>
    /// Mirror of ComPtrIsNotNull: a nonzero second argument raises the error, and 0 yields true
    /// only when the slot is empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ComPtrIsNull(IXMLDOMElementComPtr* ptr, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)ptr == 0;
    }

    internal static unsafe void DockablePaneIgnoreValue(CDockablePane* pane, uint value)
    {
    }

    /// <summary>
    /// Reads the int at byte offset 808 of the pane, reinterpreted as unsigned, so -1 comes back as
    /// 4294967295.
    /// </summary>
    internal static unsafe uint GetDockablePaneUnsignedValue(CDockablePane* pane)
    {
        return (uint)(*(int*)((nint)pane + 808));
    }

    /// <summary>
    /// Ignores the pane and reads the int that bwz points to, so every pane gets the same value.
    /// </summary>
    internal static unsafe int GetDockablePaneSharedValue(CDockablePane* pane)
    {
        return *(int*)bwz;
    }

    /// <summary>
    /// Returns the int at byte offset 736 of the pane.
    /// </summary>
    internal static unsafe int GetDockablePaneValue(CDockablePane* pane)
    {
        return *(int*)((nint)pane + 736);
    }

    internal static unsafe int DockablePaneCanAcceptPane(CDockablePane* pane)
    {
        return 1;
    }

    internal static unsafe int DockablePaneCanBeAttached(CDockablePane* pane)
    {
        return 1;
    }

    /// <summary>
    /// Both output rectangles are emptied, which reports no tab area at the top or the bottom.
    /// </summary>
    internal static unsafe void GetTabArea(CDockablePane* pane, CRect* rectTabAreaTop, CRect* rectTabAreaBottom)
    {
        SetRectEmpty((tagRECT*)rectTabAreaTop);
        SetRectEmpty((tagRECT*)rectTabAreaBottom);
    }

    internal static unsafe void PaneIgnoreInt(CPane* pane, int value)
    {
    }

    internal static unsafe void PaneIgnoreIntPointer(CPane* pane, int* value)
    {
    }

    internal static unsafe void DockablePaneNoOp(CDockablePane* pane)
    {
    }

    internal static unsafe int PaneOnAfterShowMenu(CPane* pane, int nMenuResult)
    {
        return 1;
    }

    internal static unsafe int PaneOnBeforeShowMenu(CPane* pane, CMenu* menu)
    {
        return 1;
    }

    /// <summary>
    /// Ignores the pane and the docking direction, and always writes a 0 by 0 size into the
    /// caller's result before returning it.
    /// </summary>
    internal static unsafe CSize* PaneCalcSize(CPane* pane, CSize* result, int bVertDock)
    {
        *(int*)result = 0;
        *(int*)((nint)result + 4) = 0;
        return result;
    }

    /// <summary>
    /// Byte offset 376 holds the exclusive-row flag. It is shared with PaneSetExclusiveRowMode and
    /// PaneAllowsSharedRow.
    /// </summary>
    internal static unsafe int PaneGetExclusiveRowMode(CPane* pane)
    {
        return *(int*)((nint)pane + 376);
    }

    internal static unsafe void PaneSetExclusiveRowMode(CPane* pane, int bExclusive)
    {
        *(int*)((nint)pane + 376) = bExclusive;
    }

    internal static unsafe int PaneCanFloat(CPane* pane)
    {
        return 1;
    }

    /// <summary>
    /// Yields 1 only when the exclusive-row flag at offset 376 is 0. A stored 1, or any other
    /// nonzero value, gives 0.
    /// </summary>
    internal static unsafe int PaneAllowsSharedRow(CPane* pane)
    {
        return (*(int*)((nint)pane + 376) == 0) ? 1 : 0;
    }

    internal static unsafe int PaneGetInvalidIndex(CPane* pane)
    {
        return -1;
    }

    /// <summary>
    /// Returns the int at byte offset 372 of the pane.
    /// </summary>
    internal static unsafe int PaneGetStoredValue(CPane* pane)
    {
        return *(int*)((nint)pane + 372);
    }

    internal static unsafe void BasePaneIgnoreInt(CBasePane* pane, int value)
    {
    }

    internal static unsafe int DockablePaneReturnsFalse(CDockablePane* pane)
    {
        return 0;
    }

    internal static unsafe int BasePaneReturnsTrue(CBasePane* pane)
    {
        return 1;
    }

    internal static unsafe void BasePaneAttachMiniFrame(CBasePane* pane, CPaneFrameWnd* pMiniFrame)
    {
    }

    internal static unsafe void BasePaneRecalcLayout(CBasePane* pane)
    {
    }

    /// <summary>
    /// Like PaneCalcSize, it discards the length and orientation and reports a zero size.
    /// </summary>
    internal static unsafe CSize* BasePaneCalcFixedLayout(CBasePane* pane, CSize* result, int nLength, int bVert)
    {
        *(int*)result = 0;
        *(int*)((nint)result + 4) = 0;
        return result;
    }

    internal static unsafe void BasePaneSetDivider(CBasePane* pane, CPaneDivider* divider)
    {
    }

    internal static unsafe void BasePaneAdjustLayout(CBasePane* pane)
    {
    }

    /// <summary>
    /// The style word lives at byte offset 160 of the base pane. BasePaneGetStyle,
    /// BasePaneStyleBit4 and BasePaneStyleBit8 read it back.
    /// </summary>
    internal static unsafe void BasePaneSetStyle(CBasePane* pane, uint dwNewStyle)
    {
        *(int*)((nint)pane + 160) = (int)dwNewStyle;
    }

    /// <summary>
    /// The control-bar style word is kept at offset 156, separate from the style word at 160.
    /// </summary>
    internal static unsafe void BasePaneSetControlBarStyle(CBasePane* pane, uint dwNewStyle)
    {
        *(int*)((nint)pane + 156) = (int)dwNewStyle;
    }

    /// <summary>
    /// Returns the int at byte offset 760 of the dockable pane.
    /// </summary>
    internal static unsafe int DockablePaneGetState(CDockablePane* pane)
    {
        return *(int*)((nint)pane + 760);
    }

    internal static unsafe int BasePaneCanBeDocked(CBasePane* pane)
    {
        return 1;
    }

    /// <summary>
    /// Masks the style word at offset 160 and returns the bit value, not a boolean. A style of 0x0C
    /// yields 4, and a style of 0x08 yields 0.
    /// </summary>
    internal static unsafe int BasePaneStyleBit4(CBasePane* pane)
    {
        return *(int*)((nint)pane + 160) & 4;
    }

    /// <summary>
    /// Same as BasePaneStyleBit4 but tests bit 8. A style of 0x0C yields 8.
    /// </summary>
    internal static unsafe int BasePaneStyleBit8(CBasePane* pane)
    {
        return *(int*)((nint)pane + 160) & 8;
    }

    internal static unsafe uint BasePaneGetStyle(CBasePane* pane)
    {
        return (uint)(*(int*)((nint)pane + 160));
    }

    /// <summary>
    /// Forwards to SendMessageW and returns its result as an int.
    /// </summary>
    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    /// <summary>
    /// Sends WM_GETICON to the window handle stored at byte offset 32. bBigIcon is passed as wParam
    /// to choose which icon is requested.
    /// </summary>
    internal static unsafe HICON__* WndGetIcon(CWnd* wnd, int bBigIcon)
    {
        return (HICON__*)SendMessageW((HWND__*)*(int*)((nint)wnd + 32), 127u, (uint)bBigIcon, 0);
    }

    /// <summary>
    /// Same WM_GETICON request as WndGetIcon, reading the handle from the same offset 32 of the
    /// base pane.
    /// </summary>
    internal static unsafe HICON__* BasePaneGetIcon(CBasePane* pane, int bBigIcon)
    {
        return (HICON__*)SendMessageW((HWND__*)*(int*)((nint)pane + 32), 127u, (uint)bBigIcon, 0);
    }

    /// <summary>
    /// Offset 136 holds the state value that BasePaneGetState returns unchanged.
    /// </summary>
    internal static unsafe void BasePaneSetState(CBasePane* pane, int bState)
    {
        *(int*)((nint)pane + 136) = bState;
    }

    internal static unsafe int BasePaneGetState(CBasePane* pane)
    {
        return *(int*)((nint)pane + 136);
    }

    internal static unsafe int BasePaneGetFlag(CBasePane* pane)
    {
        return *(int*)((nint)pane + 132);
    }

    /// <summary>
    /// Reads a 32-bit pointer from offset 184 and returns it as the dock site. The value is not
    /// checked, so zero gives null.
    /// </summary>
    internal static unsafe CDockSite* BasePaneGetDockSite(CBasePane* pane)
    {
        return (CDockSite*)*(int*)((nint)pane + 184);
    }

    internal static unsafe int DockablePaneCanAutoHide(CDockablePane* pane)
    {
        return 1;
    }

    internal static unsafe int DockablePaneCanBeTabbed(CDockablePane* pane)
    {
        return 1;
    }

    /// <summary>
    /// WndEnable and WndDisable both pass the window handle at offset 32 to EnableWindow. They
    /// differ only in the 1 or 0 flag.
    /// </summary>
    internal static unsafe void WndEnable(CWnd* wnd)
    {
        EnableWindow((HWND__*)*(int*)((nint)wnd + 32), 1);
    }

    internal static unsafe void WndDisable(CWnd* wnd)
    {
        EnableWindow((HWND__*)*(int*)((nint)wnd + 32), 0);
    }

    internal static unsafe void WndDoDataExchange(CWnd* wnd, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Width is right minus left, read from offsets 8 and 0. Left 10 and right 110 give 100, and an
    /// inverted rectangle gives a negative width.
    /// </summary>
    internal static unsafe int RectWidth(CRect* rect)
    {
        return *(int*)((nint)rect + 8) - *(int*)rect;
    }

    /// <summary>
    /// Height is bottom minus top, read from offsets 12 and 4.
    /// </summary>
    internal static unsafe int RectHeight(CRect* rect)
    {
        return *(int*)((nint)rect + 12) - *(int*)((nint)rect + 4);
    }

    /// <summary>
    /// Resolves the parent's raw handle back to a window object through CWndForHandle.
    /// </summary>
    internal static unsafe CWnd* WndGetParent(CWnd* wnd)
    {
        return CWndForHandle(GetParent((HWND__*)*(int*)((nint)wnd + 32)));
    }

    internal static unsafe void WndGetWindowRect(CWnd* wnd, tagRECT* lpRect)
    {
        GetWindowRect((HWND__*)*(int*)((nint)wnd + 32), lpRect);
    }

    /// <summary>
    /// Copies the source rectangle into the CRect's storage with CopyRect and returns the
    /// destination.
    /// </summary>
    internal static unsafe CRect* InitRect(CRect* rect, tagRECT* lpSrcRect)
    {
        CopyRect((tagRECT*)rect, lpSrcRect);
        return rect;
    }

    /// <summary>
    /// Returns a pointer into the pane at offset 168, not a copy, so writes through it change the
    /// pane's own rectangle.
    /// </summary>
    internal static unsafe CRect* BasePaneGetRect(CBasePane* pane)
    {
        return (CRect*)((nint)pane + 168);
    }

    /// <summary>
    /// Fills both fields in one pass. A rectangle of {10, 20, 110, 70} gives a size of (100, 50).
    /// </summary>
    internal static unsafe CSize* RectSize(CRect* rect, CSize* result)
    {
        *(int*)result = *(int*)((nint)rect + 8) - *(int*)rect;
        *(int*)((nint)result + 4) = *(int*)((nint)rect + 12) - *(int*)((nint)rect + 4);
        return result;
    }

    internal static unsafe uint BasePaneGetControlBarStyle(CBasePane* pane)
    {
        return (uint)(*(int*)((nint)pane + 156));
    }

    internal static unsafe CSize* InitSize(CSize* size)
    {
        *(int*)size = 0;
        *(int*)((nint)size + 4) = 0;
        return size;
    }

    /// <summary>
    /// Stores left, top, right and bottom at offsets 0, 4, 8 and 12, in the same order RectWidth
    /// and RectHeight read them.
    /// </summary>
    internal static unsafe CRect* InitRect(CRect* rect, int l, int t, int r, int b)
    {
        *(int*)rect = l;
        *(int*)((nint)rect + 4) = t;
        *(int*)((nint)rect + 8) = r;
        *(int*)((nint)rect + 12) = b;
        return rect;
    }

    /// <summary>
    /// A null new parent is passed to SetParent as a null handle. The handle SetParent returns is
    /// wrapped through CWndForHandle.
    /// </summary>
    internal static unsafe CWnd* WndSetParent(CWnd* wnd, CWnd* pWndNewParent)
    {
        HWND__* parentHandle;
        if (pWndNewParent == null)
        {
            parentHandle = (HWND__*)0;
        }
        else
        {
            parentHandle = (HWND__*)*(int*)((nint)pWndNewParent + 32);
        }
        return CWndForHandle(SetParent((HWND__*)*(int*)((nint)wnd + 32), parentHandle));
    }

    /// <summary>
    /// The size arguments are not used. The call is handed straight to CWndDefault.
    /// </summary>
    internal static unsafe void WndOnSize(CWnd* wnd, uint nType, int cx, int cy)
    {
        CWndDefault(wnd);
    }

    internal static unsafe CWnd* WndGetTopWindow(CWnd* wnd)
    {
        return CWndForHandle(GetTopWindow((HWND__*)*(int*)((nint)wnd + 32)));
    }

    /// <summary>
    /// Sets the variant type tag to 8 (VT_BSTR) and stores a SysAllocString copy at offset 8. The
    /// caller keeps ownership of pSrc, while the variant holds its own copy.
    /// </summary>
    internal static unsafe _variant_t* InitVariantFromString(_variant_t* variant, char* pSrc)
    {
        *(short*)variant = 8;
        char* text = SysAllocString(pSrc);
        *(int*)((nint)variant + 8) = (int)text;
        // A null result is an error only when there was text to copy. A null source leaves a null
        // string with no error, while a failed allocation raises the COM out-of-memory HRESULT.
        if (text == null && pSrc != null)
        {
            _com_issue_error(-2147024882);
        }
        return variant;
    }

    internal static unsafe CPoint* InitPoint(CPoint* point, int initX, int initY)
    {
        *(int*)point = initX;
        *(int*)((nint)point + 4) = initY;
        return point;
    }

    /// <summary>
    /// Like WndOnSize, the show arguments are ignored and the message goes to CWndDefault.
    /// </summary>
    internal static unsafe void WndOnShowWindow(CWnd* wnd, int bShow, uint nStatus)
    {
        CWndDefault(wnd);
    }

    internal static unsafe CSize* InitSize(CSize* size, int initCX, int initCY)
    {
        *(int*)size = initCX;
        *(int*)((nint)size + 4) = initCY;
        return size;
    }

    /// <summary>
    /// Null-tolerant: a null object yields a null handle, and otherwise the handle is read from
    /// byte offset 4.
    /// </summary>
    internal static unsafe void* GdiObjectGetHandle(CGdiObject* gdiObject)
    {
        int handle;
        if (gdiObject == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((nint)gdiObject + 4);
        }
        return (void*)handle;
    }

    /// <summary>
    /// A null region object means no update region. Otherwise its handle is read from offset 4, and
    /// RedrawWindow gets the window handle from offset 32.
    /// </summary>
    internal static unsafe int WndRedraw(CWnd* wnd, tagRECT* lpRectUpdate, CRgn* prgnUpdate, uint flags)
    {
        void* regionHandle;
        if (prgnUpdate == null)
        {
            regionHandle = null;
        }
        else
        {
            regionHandle = (void*)*(int*)((nint)prgnUpdate + 4);
        }
        return RedrawWindow((HWND__*)*(int*)((nint)wnd + 32), lpRectUpdate, (HRGN__*)regionHandle, flags);
    }

    internal static unsafe int GetClassName(HWND__* hWnd, char* lpClassName, int nMaxCount)
    {
        return GetClassNameW(hWnd, lpClassName, nMaxCount);
    }

    /// <summary>
    /// Allocates through the native operator new, which is paired with the delete calls in the
    /// Destroy helpers below.
    /// </summary>
    internal static unsafe void* Allocate(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Unlike the other window helpers, this one accepts a null window and returns a null handle.
    /// </summary>
    internal static unsafe HWND__* WndGetHandle(CWnd* wnd)
    {
        int handle;
        if (wnd == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((nint)wnd + 32);
        }
        return (HWND__*)handle;
    }

    internal static unsafe void RectSetEmpty(CRect* rect)
    {
        SetRectEmpty((tagRECT*)rect);
    }

    /// <summary>
    /// The managed item's handle sits at byte offset 40 of the native object. Its Deleted event is
    /// raised with empty EventArgs.
    /// </summary>
    internal static unsafe void OnStatusBarItemDeleted(GcStatusBarItemObj* item)
    {
        GetStatusBarItem((StatusBarItemRoot*)((nint)item + 40)).FireDeleted(new EventArgs());
    }

    /// <summary>
    /// Turns the 32-bit handle value stored in the slot back into a GCHandle and casts its target.
    /// A zeroed slot is not valid input here.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe StatusBarItem GetStatusBarItem(StatusBarItemRoot* handle)
    {
        return (StatusBarItem)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, so the same slot is never freed twice through this
    /// path.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeStatusBarItemHandle(StatusBarItemRoot* handle)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Copy-assignment: allocates a new, independent handle to the same managed object as source,
    /// so each slot can be freed on its own. Any handle already in the destination is overwritten,
    /// not freed.
    /// </summary>
    [SpecialName]
    internal static unsafe StatusBarItemRoot* AssignStatusBarItemHandle(StatusBarItemRoot* handle, StatusBarItemRoot* source)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)source)).Target)).ToPointer();
        return handle;
    }

    /// <summary>
    /// Roots the given object with a new normal GCHandle. The slot must later be released with
    /// FreeStatusBarItemHandle.
    /// </summary>
    internal static unsafe StatusBarItemRoot* AssignStatusBarItemHandle(StatusBarItemRoot* handle, StatusBarItem t)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
        return handle;
    }

    /// <summary>
    /// Offsets 28 and 24 hold two separate ints, read and written by the Changed and Modified
    /// accessors below.
    /// </summary>
    internal static unsafe int GetStatusBarItemChanged(GcStatusBarItem* item)
    {
        return *(int*)((nint)item + 28);
    }

    internal static unsafe void SetStatusBarItemChanged(GcStatusBarItem* item, int bChanged)
    {
        *(int*)((nint)item + 28) = bChanged;
    }

    internal static unsafe int GetStatusBarItemModified(GcStatusBarItem* item)
    {
        return *(int*)((nint)item + 24);
    }

    internal static unsafe void SetStatusBarItemModified(GcStatusBarItem* item, int bChanged)
    {
        *(int*)((nint)item + 24) = bChanged;
    }

    /// <summary>
    /// Reads the handle at byte offset 112 of the tray object, resolves it through
    /// GetStatusBarItem, and raises Deleted on the result.
    /// </summary>
    internal static unsafe void OnTrayItemDeleted(GcTrayItemObj* item)
    {
        GetStatusBarItem((StatusBarItemRoot*)((nint)item + 112)).FireDeleted(new EventArgs());
    }

    /// <summary>
    /// Tray-item counterpart of GetStatusBarItem, with the same slot layout and the same rule that
    /// the slot must be non-zero.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe TrayItem GetTrayItem(TrayItemRoot* handle)
    {
        return (TrayItem)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Frees the tray-item handle and zeroes the slot, pairing with each AssignTrayItemHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeTrayItemHandle(TrayItemRoot* handle)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Allocates a fresh handle to the source's target, so destination and source own separate
    /// handles.
    /// </summary>
    [SpecialName]
    internal static unsafe TrayItemRoot* AssignTrayItemHandle(TrayItemRoot* handle, TrayItemRoot* source)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)source)).Target)).ToPointer();
        return handle;
    }

    internal static unsafe TrayItemRoot* AssignTrayItemHandle(TrayItemRoot* handle, TrayItem t)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
        return handle;
    }

    /// <summary>
    /// Same copy rule as the other Assign overloads: a new handle to the same bubble window, with
    /// the old destination value overwritten.
    /// </summary>
    [SpecialName]
    internal static unsafe TrayItemBubbleWindowRoot* AssignBubbleWindowHandle(TrayItemBubbleWindowRoot* handle, TrayItemBubbleWindowRoot* source)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)source)).Target)).ToPointer();
        return handle;
    }

    /// <summary>
    /// Deleting-destructor pattern: the handle is always freed, and bit 0 of flags additionally
    /// frees the 4-byte object itself. Flags of 1 free both, and 0 only releases the handle.
    /// </summary>
    internal static unsafe void* DestroyBubbleWindowRef(TrayItemBubbleWindowRef* windowRef, uint flags)
    {
        FreeBubbleWindowHandle((TrayItemBubbleWindowRoot*)windowRef);
        if ((flags & 1) != 0)
        {
            delete((void*)windowRef, 4u);
        }
        return (void*)windowRef;
    }

    /// <summary>
    /// Runs the control's destructor, then frees its 32 bytes only when bit 0 of flags is set. The
    /// object pointer is returned either way.
    /// </summary>
    internal static unsafe void* DestroyBubbleWindowControl(GcTrayItemBubbleWindowControl* control, uint flags)
    {
        DestructTrayItemBubbleWindowControl(control);
        if ((flags & 1) != 0)
        {
            delete((void*)control, 32u);
        }
        return (void*)control;
    }

    internal static unsafe void ReleaseBubbleWindowRef(TrayItemBubbleWindowRef* windowRef)
    {
        FreeBubbleWindowHandle((TrayItemBubbleWindowRoot*)windowRef);
    }

    /// <summary>
    /// pData is a pointer to a handle slot, and a null one is ignored. The native exit code is cast
    /// directly to the managed close-reason enum before Closed is raised.
    /// </summary>
    internal static unsafe void OnBubbleWindowClosed(void* pData, int exitCode)
    {
        if (pData != null)
        {
            GetBubbleWindow((TrayItemBubbleWindowRoot*)pData).FireClosed(new TrayItemBubbleWindowClosedEventArgs((TrayItemBubbleWindowCloseReason)exitCode));
        }
    }

    [SecuritySafeCritical]
    internal static unsafe TrayItemBubbleWindow GetBubbleWindow(TrayItemBubbleWindowRoot* handle)
    {
        return (TrayItemBubbleWindow)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeBubbleWindowHandle(TrayItemBubbleWindowRoot* handle)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    internal static unsafe TrayItemBubbleWindowRoot* AssignBubbleWindowHandle(TrayItemBubbleWindowRoot* handle, TrayItemBubbleWindow t)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
        return handle;
    }

    /// <summary>
    /// The control stores the icon type at offset 0 and five strings at 4, 8, 12, 16 and 20. The
    /// getters return pointers into the control, so a later Set changes what an earlier Get refers
    /// to.
    /// </summary>
    internal static unsafe void SetBubbleIconType(GcTrayItemBubbleWindowControl* control, int nIconType)
    {
        *(int*)control = nIconType;
    }

    internal static unsafe int GetBubbleIconType(GcTrayItemBubbleWindowControl* control)
    {
        return *(int*)control;
    }

    /// <summary>
    /// Assigns through CStringAssign into the control's own string, so the caller's string is not
    /// kept.
    /// </summary>
    internal static unsafe void SetBubbleTitle(GcTrayItemBubbleWindowControl* control, CStringW* strTitle)
    {
        CStringAssign((CStringW*)((nint)control + 4), strTitle);
    }

    internal static unsafe CStringW* GetBubbleTitle(GcTrayItemBubbleWindowControl* control)
    {
        return (CStringW*)((nint)control + 4);
    }

    internal static unsafe void SetBubbleText(GcTrayItemBubbleWindowControl* control, CStringW* strText)
    {
        CStringAssign((CStringW*)((nint)control + 8), strText);
    }

    internal static unsafe CStringW* GetBubbleText(GcTrayItemBubbleWindowControl* control)
    {
        return (CStringW*)((nint)control + 8);
    }

    internal static unsafe void SetBubbleHyperText(GcTrayItemBubbleWindowControl* control, CStringW* strHyperText)
    {
        CStringAssign((CStringW*)((nint)control + 12), strHyperText);
    }

    internal static unsafe CStringW* GetBubbleHyperText(GcTrayItemBubbleWindowControl* control)
    {
        return (CStringW*)((nint)control + 12);
    }

    internal static unsafe void SetBubbleHyperLink(GcTrayItemBubbleWindowControl* control, CStringW* strHyperLink)
    {
        CStringAssign((CStringW*)((nint)control + 16), strHyperLink);
    }

    internal static unsafe CStringW* GetBubbleHyperLink(GcTrayItemBubbleWindowControl* control)
    {
        return (CStringW*)((nint)control + 16);
    }

    internal static unsafe void SetBubbleText2(GcTrayItemBubbleWindowControl* control, CStringW* strText2)
    {
        CStringAssign((CStringW*)((nint)control + 20), strText2);
    }

    internal static unsafe CStringW* GetBubbleText2(GcTrayItemBubbleWindowControl* control)
    {
        return (CStringW*)((nint)control + 20);
    }

    /// <summary>
    /// Returns IsZoomed's result for the handle at offset 32, nonzero when the window is maximized.
    /// </summary>
    internal static unsafe int WndIsZoomed(CWnd* wnd)
    {
        return IsZoomed((HWND__*)*(int*)((nint)wnd + 32));
    }

    /// <summary>
    /// Returns IsIconic's result for the same handle, nonzero when minimized.
    /// </summary>
    internal static unsafe int WndIsIconic(CWnd* wnd)
    {
        return IsIconic((HWND__*)*(int*)((nint)wnd + 32));
    }

    /// <summary>
    /// Sends WM_SETICON with the icon handle as lParam. The value returned is whatever SendMessageW
    /// gives back, cast to an icon handle.
    /// </summary>
    internal static unsafe HICON__* WndSetIcon(CWnd* wnd, HICON__* hIcon, int bBigIcon)
    {
        return (HICON__*)SendMessageW((HWND__*)*(int*)((nint)wnd + 32), 128u, (uint)bBigIcon, (int)hIcon);
    }

    /// <summary>
    /// Converts the signed count to unsigned for the other overload, so a negative count wraps to a
    /// very large value.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
    {
        __ehvec_dtor(ptr, size, (uint)count, destructor);
    }

    /// <summary>
    /// Always throws, carrying both the exception that stopped loading and the one raised while
    /// cleaning up.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Rebuilds a Guid from the 16-byte native layout: a 4-byte field, two 2-byte fields, then
    /// eight single bytes at offsets 8 to 15.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToGuid(_GUID* guid)
    {
        return new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    /// <summary>
    /// True only when __scrt_native_dllmain_reason is above 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return ((__scrt_native_dllmain_reason > 1) ? 1 : 0) != 0;
    }

    /// <summary>
    /// The cookie is ignored and the call always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Two paths need initialization: the default domain while bvv is false, or another domain
    /// while bwc is false and native startup is still in state 0.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return (byte)(((IsInDefaultDomain() && !bvv) || (IsNotInDefaultDomain() && !bwc && __scrt_current_native_startup_state == 0)) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializedFlag()
    {
        return bvt;
    }

    /// <summary>
    /// While bvx is 0, DomainUnload does nothing.
    /// </summary>
    internal static void ResetUninitializeFlag()
    {
        bvx = 0;
    }

    /// <summary>
    /// bvr is the once-guard DomainUnload sets with Interlocked.Exchange. Zeroing it lets the
    /// unload path run again.
    /// </summary>
    internal static void ResetExitGuard()
    {
        bvr = 0;
    }

    internal static void ResetDefaultDomainFlag()
    {
        bwa = false;
    }

    internal static void ResetDefaultDomainProgress()
    {
        bwb = Progress.NotStarted;
    }

    internal static void ResetNativeProgress()
    {
        bvy = Progress.NotStarted;
    }

    internal static void ResetVtableProgress()
    {
        bvp = Progress.NotStarted;
    }

    internal static void ResetProcessProgress()
    {
        bvs = Progress.NotStarted;
    }

    /// <summary>
    /// The message is set before the work so that a failure surfaces with this stage's text in the
    /// ModuleLoadException built by LanguageSupportInitialize.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* support)
    {
        SetHandleString((StringRoot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// Same pattern: set the failure text, then register DomainUnload so it runs when the module is
    /// unloaded.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(LanguageSupport* support)
    {
        SetHandleString((StringRoot*)support, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Clears bvv and bwc so NeedsInitialization can report true again. Only when bvz is set does
    /// it run _cexit and move native startup back to not_initialized, clearing bvz so that step
    /// happens once.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int ExitCallback(void* cookie)
    {
        _exit_callback();
        bvv = false;
        if (bvz)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.not_initialized;
            bvz = false;
        }
        bwc = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per reset of bvr, and only after bvx is set. The first caller swaps bvr
    /// from 0 to 1, and any later call finds 1 and skips.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void DomainUnload(object sender, EventArgs e)
    {
        if (bvx != 0 && Interlocked.Exchange(ref bvr, 1) == 0)
        {
            // bvw counts live references. Going from 1 to 0 marks the last one, and only that
            // caller tears down native state, after the app-exit callback.
            bool lastReference = Interlocked.Decrement(ref bvw) == 0;
            RunAppExitCallback();
            if (lastReference)
            {
                UninitializeNative();
            }
        }
    }

    /// <summary>
    /// Undoes the bvw increment made in LanguageSupportInitialize. An exception during cleanup is
    /// rethrown together with the original load failure.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(LanguageSupport* support, Exception innerException)
    {
        try
        {
            bool lastReference = Interlocked.Decrement(ref bvw) == 0;
            RunAppExitCallback();
            if (lastReference)
            {
                UninitializeNative();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }

    [SecurityCritical]
    internal static unsafe LanguageSupport* LanguageSupportConstruct(LanguageSupport* support)
    {
        AllocStringHandle((StringRoot*)support);
        return support;
    }

    [SecurityCritical]
    internal static unsafe void LanguageSupportDestruct(LanguageSupport* support)
    {
        FreeStringHandle((StringRoot*)support);
    }

    /// <summary>
    /// The counter is bumped inside a finally block of a constrained region so it cannot be
    /// interrupted half-done. The counted flag then tells the catch whether Cleanup must undo it.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void LanguageSupportInitialize(LanguageSupport* support)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleString((StringRoot*)support, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref bvw);
                counted = true;
            }
            LanguageSupportInitializeCore(support);
        }
        catch (Exception innerException)
        {
            // Cleanup runs only if the increment happened, so bvw is never decremented without a
            // matching increment.
            if (counted)
            {
                Cleanup(support, innerException);
            }
            // The message passed on is whatever the last stage stored, so it names the step that
            // failed.
            ThrowModuleLoadException(GetHandleString((StringRoot*)support), innerException);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe string GetHandleString(StringRoot* handle)
    {
        return (string)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Reuses the existing handle and only replaces its target. The slot must already hold a handle
    /// from AllocStringHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe StringRoot* SetHandleString(StringRoot* handle, string t)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        gcHandle.Target = t;
        return handle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeStringHandle(StringRoot* handle)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Allocates a handle with a null target that SetHandleString later fills. FreeStringHandle
    /// releases it and zeroes the slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe StringRoot* AllocStringHandle(StringRoot* handle)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return handle;
    }

    /// <summary>
    /// bwo holds the raw handle pointer. When it is set, the GCHandle is rebuilt and returned
    /// boxed, and otherwise the result is null.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockHandle()
    {
        if (bwo != null)
        {
            return (ValueType)GCHandle.FromIntPtr(new IntPtr(bwo));
        }
        return null;
    }

    /// <summary>
    /// Clears bwo before StoreLockObject so no earlier handle value remains in place.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        bwo = null;
        StoreLockObject(value);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return ((!(GetLockObject() == null)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// The first reference creates the lock object and resets the count before incrementing. Two
    /// EnsureLock calls leave the count at 2.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        if (!IsLockCreated())
        {
            SetLockObject(new object());
            bwp = 0;
        }
        bwp++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void RemoveLockReference()
    {
        // Reaching zero frees the lock handle. Continuing the example, two ReleaseLock calls go 2,
        // 1, 0 and free it on the second.
        bwp--;
        if (bwp == 0)
        {
            FreeLockHandle();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// Enters the monitor only if the lock object exists, and reports whether it did. A false
    /// result means no lock was taken.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Exits only when the lock exists, so it should be paired with a TryEnterLock that returned
    /// true.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock if needed, then confirms the lock object is present.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureLock()
    {
        AddLockReference();
        return IsLockCreated();
    }

    /// <summary>
    /// Each EnsureLock needs one ReleaseLock, or the count never returns to zero and the lock
    /// handle is never freed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLock()
    {
        RemoveLockReference();
    }
}
