/*
 * Hides a window while the user works in the editor and shows it again when End is called. The
 * Forms and WPF constructors reduce their window to a native handle and pass it on, giving a zero
 * handle for a null window or a Forms control without a handle yet.
 */
using System;

namespace NordaRia.EditorInput
{
    public sealed partial class EditorUserInteraction
    {
        private const int SwHide = 0;
        private const int SwShow = 5;

        // While the user works in the editor, the modal window is hidden if it shows; End shows it again.
        internal unsafe EditorUserInteraction(Editor editor, IntPtr hwnd)
        {
            m_editor = editor;
            m_pWnd = (HWND__*)hwnd.ToPointer();
            // Records whether this object hid the window, so End shows only a window it hid
            // itself.
            m_bShow = m_pWnd != null && Module1.IsWindowVisible(m_pWnd) != 0;
            if (m_bShow)
                Module1.CWndShowWindow(Module1.CWndFromHandle(m_pWnd), SwHide);
        }

        internal EditorUserInteraction(Editor editor, System.Windows.Forms.Control modalForm)
            : this(editor, modalForm != null && modalForm.IsHandleCreated ? modalForm.Handle : IntPtr.Zero)
        {
        }

        internal EditorUserInteraction(Editor editor, System.Windows.Window window)
            : this(editor, window != null ? new System.Windows.Interop.WindowInteropHelper(window).Handle : IntPtr.Zero)
        {
        }

        public unsafe void End()
        {
            if (m_bShow)
            {
                Module1.CWndShowWindow(Module1.CWndFromHandle(m_pWnd), SwShow);
                m_bShow = false;
            }
            // Dropping the pointer makes a later End do nothing.
            m_pWnd = null;
        }
    }
}
