// Stand-in for the CAD core's natives: Win32 (handles, rectangles, windows, device contexts, critical sections, heaps).
// A window call acts on the Windows Forms window that the handle names (Control.FromHandle); where there is no display
// (no DISPLAY) or no such window, it answers as for a window that does not exist (null handle, 0, FALSE).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal struct _RTL_CRITICAL_SECTION { }
internal struct HDC__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HKEY__ { }
internal struct HRGN__ { }
internal struct HWND__ { }
internal struct LanguageSupport { }
// public: named in public delegates (FilterMessageWinFormsHandler)
public struct tagMSG { }
internal struct tagRECT { }
internal struct tagWINDOWPOS { }
internal struct WCharArray128 { }
internal struct WCharArray64 { }

internal unsafe partial class Module1
{
	private const uint ERROR_INVALID_WINDOW_HANDLE = 1400u, ERROR_INVALID_PARAMETER = 87u;

	[ThreadStatic]
	private static uint t_lastError;

	internal static uint GetLastError()
	{
		return t_lastError;
	}

	// a window call on a handle that does not exist
	private static int NoWindow()
	{
		t_lastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	// 画面があるときだけ窓を作れる
	private static readonly bool s_hasDisplay = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));

	// ハンドルが指す Windows Forms の窓（なければ null）
	private static Control WindowOf(HWND__* hWnd)
	{
		Control control = s_hasDisplay && hWnd != null ? Control.FromHandle((IntPtr)hWnd) : null;
		if (control == null)
			NoWindow();
		return control;
	}

	internal static HWND__* GetParent(HWND__* hWnd)
	{
		NoWindow();
		return null;
	}

	internal static HWND__* GetTopWindow(HWND__* hWnd)
	{
		NoWindow();
		return null;
	}

	internal static HWND__* SetParent(HWND__* hWndChild, HWND__* hWndNewParent)
	{
		NoWindow();
		return null;
	}

	internal static HWND__* GetFocus()
	{
		return null;
	}

	// 窓の画面上の外枠（left, top, right, bottom）
	internal static int GetWindowRect(HWND__* hWnd, tagRECT* lpRect)
	{
		SetRectEmpty(lpRect);
		Control control = WindowOf(hWnd);
		if (control == null)
			return 0;
		System.Drawing.Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
		int* rect = (int*)lpRect;
		rect[0] = bounds.Left;
		rect[1] = bounds.Top;
		rect[2] = bounds.Right;
		rect[3] = bounds.Bottom;
		return 1;
	}

	internal static int EnableWindow(HWND__* hWnd, int bEnable)
	{
		return NoWindow();
	}

	internal static int IsIconic(HWND__* hWnd)
	{
		return WindowOf(hWnd) is Form form && form.WindowState == FormWindowState.Minimized ? 1 : 0;
	}

	internal static int IsZoomed(HWND__* hWnd)
	{
		return WindowOf(hWnd) is Form form && form.WindowState == FormWindowState.Maximized ? 1 : 0;
	}

	internal static int IsWindowVisible(HWND__* hWnd)
	{
		return WindowOf(hWnd)?.Visible == true ? 1 : 0;
	}

	internal static int IsWindowVisible(int hWnd)
	{
		return IsWindowVisible((HWND__*)hWnd);
	}

	internal static int GetClassNameW(HWND__* hWnd, char* lpClassName, int nMaxCount)
	{
		if (lpClassName != null && nMaxCount > 0)
			*lpClassName = '\0';
		return NoWindow();
	}

	internal static int RedrawWindow(HWND__* hWnd, tagRECT* lprcUpdate, HRGN__* hrgnUpdate, uint flags)
	{
		return NoWindow();
	}

	internal static int RedrawWindow(int hWnd, int lprcUpdate, int hrgnUpdate, uint flags)
	{
		return RedrawWindow((HWND__*)hWnd, (tagRECT*)lprcUpdate, (HRGN__*)hrgnUpdate, flags);
	}

	internal static int SendMessageW(HWND__* hWnd, uint msg, uint wParam, int lParam)
	{
		return NoWindow();
	}

	internal static int SendMessageW(HWND__* hWnd, uint msg, uint wParam, HICON__* lParam)
	{
		return SendMessageW(hWnd, msg, wParam, (int)lParam);
	}

	internal static int PostMessageW(int hWnd, uint msg, uint wParam, int lParam)
	{
		return NoWindow();
	}

	internal static HDC__* GetWindowDC(HWND__* hWnd)
	{
		NoWindow();
		return null;
	}

	internal static int ReleaseDC(HWND__* hWnd, HDC__* hDC)
	{
		return 0;
	}

	// only the screen resolution is asked for (LOGPIXELSX/Y); other capabilities of a missing DC are 0
	internal static int GetDeviceCaps(HDC__* hdc, int index)
	{
		return index == 88 || index == 90 ? 96 : 0;
	}

	internal static int DeleteDC(uint hdc)
	{
		t_lastError = ERROR_INVALID_PARAMETER;
		return 0;
	}

	internal static int SetRectEmpty(tagRECT* lprc)
	{
		if (lprc == null)
			return 0;
		int* r = (int*)lprc;
		r[0] = r[1] = r[2] = r[3] = 0;
		return 1;
	}

	internal static int CopyRect(tagRECT* lprcDst, tagRECT* lprcSrc)
	{
		if (lprcDst == null || lprcSrc == null)
			return 0;
		for (int i = 0; i < 4; i++)
			((int*)lprcDst)[i] = ((int*)lprcSrc)[i];
		return 1;
	}

	// A critical section keeps in its first slot a GCHandle to the monitor object it locks.
	internal static int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* section, uint dwSpinCount, uint flags)
	{
		*(int*)section = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
		return 1;
	}

	internal static int InitCriticalSection(_RTL_CRITICAL_SECTION* section, uint dwSpinCount, uint flags)
	{
		return InitializeCriticalSectionEx(section, dwSpinCount, flags);
	}

	private static object CriticalSectionLock(_RTL_CRITICAL_SECTION* section)
	{
		return GCHandle.FromIntPtr(new IntPtr(*(int*)section)).Target;
	}

	internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		Monitor.Enter(CriticalSectionLock(section));
	}

	internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		Monitor.Exit(CriticalSectionLock(section));
	}

	internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		int handle = *(int*)section;
		if (handle != 0)
			GCHandle.FromIntPtr(new IntPtr(handle)).Free();
		*(int*)section = 0;
	}

	// Win32 heaps: one process heap, blocks from the native heap with their requested sizes kept
	private static readonly Dictionary<IntPtr, uint> s_heapBlocks = new Dictionary<IntPtr, uint>();

	internal static void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes)
	{
		void* p = NativeHeap.Alloc(dwBytes == 0u ? 1u : dwBytes);
		lock (s_heapBlocks)
			s_heapBlocks[(IntPtr)p] = dwBytes;
		return p;
	}

	internal static int HeapFree(int hHeap, uint dwFlags, void* lpMem)
	{
		lock (s_heapBlocks)
		{
			if (!s_heapBlocks.Remove((IntPtr)lpMem))
			{
				t_lastError = ERROR_INVALID_PARAMETER;
				return 0;
			}
		}
		NativeHeap.Free(lpMem);
		return 1;
	}

	internal static uint HeapSize(int hHeap, uint dwFlags, void* lpMem)
	{
		lock (s_heapBlocks)
			return s_heapBlocks.TryGetValue((IntPtr)lpMem, out uint size) ? size : uint.MaxValue;
	}
}
