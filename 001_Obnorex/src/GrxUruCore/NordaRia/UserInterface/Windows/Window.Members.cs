using System;
namespace NordaRia.Windows
{
    public partial class Window
    {
        private const uint WmClose = 0x0010;

        internal unsafe Window(void* pWnd, bool autoDelete) : base(new IntPtr(pWnd), autoDelete)
        {
        }

        // Asks the window to close (WM_CLOSE), as closing it from its system menu does.
        internal unsafe void Close()
        {
            CWnd* wnd = GetWnd();
            if (wnd != null && wnd->m_pHWnd != null)
            {
                Module1.SendMessageW(wnd->m_pHWnd, WmClose, 0, 0);
            }
        }
    }
}
