using System;
namespace NordaRia.Windows
{
    public partial class Window
    {
        private const uint WmClose = 0x0010;

        internal unsafe Window(void* pWnd, bool autoDelete) : base(new IntPtr(pWnd), autoDelete)
        {
        }

        // A window handle gets its CWnd as CWnd::FromHandle gives it.
        internal unsafe Window(HWND__* hWnd, bool autoDelete) : this(Module1.CWndFromHandle(hWnd), autoDelete)
        {
        }

        // Asks the window to close (WM_CLOSE), as closing it from its system menu does.
        internal unsafe void Close()
        {
            CWnd* wnd = GetWnd();
            // Both the CWnd and its HWND are checked, so closing a wrapper whose window is already
            // gone does nothing.
            if (wnd != null && wnd->m_pHWnd != null)
            {
                // SendMessage returns only after the window has handled WM_CLOSE, and the window
                // may decline to close.
                Module1.SendMessageW(wnd->m_pHWnd, WmClose, 0, 0);
            }
        }
    }
}
