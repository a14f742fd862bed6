/*
 * Wraps an unmanaged window object and exposes its position, size, visibility, state, icon and
 * handle through Win32 and helper calls in Module1 on the wrapped handle. GetWnd reinterprets the
 * wrapper's pointer, and most members dereference it directly, so the wrapper must hold a live
 * window; Icon's getter and Handle return null or zero instead. The device-independent setters
 * scale 96-DPI units by the screen's logical pixels per inch before positioning.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    public partial class Window : DisposableWrapper, IWin32Window
    {
        public enum State
        {
            Maximized = 2,
            Minimized = 1,
            Normal = 0
        }

        /// <summary>
        /// GetDeviceCaps indexes for horizontal and vertical logical pixels per inch.
        /// </summary>
        private const int LogPixelsX = 88;
        private const int LogPixelsY = 90;
        private const uint WmGetIcon = 0x007F;
        private const uint WmSetIcon = 0x0080;
        private const uint IconSmall = 0;
        private const uint IconBig = 1;
        private const uint SwpNoSize = 0x0001;
        private const uint SwpNoMove = 0x0002;
        private const uint SwpNoZOrder = 0x0004;
        private const uint SwpNoActivate = 0x0010;
        private const int SwHide = 0;
        private const int SwMaximize = 3;
        private const int SwShow = 5;
        private const int SwMinimize = 6;
        private const int SwRestore = 9;

        /// <summary>
        /// Divides logical pixels per inch by 96, so a 144-DPI display gives 1.5 on both axes;
        /// returns 1.0, 1.0 when no DC is obtained. The DC is released before returning.
        /// </summary>
        public static unsafe Vector GetDeviceIndependentScale(IntPtr hWnd)
        {
            var dependentScale = new Vector(1.0, 1.0);
            var windowHandle = (HWND__*)hWnd.ToPointer();
            HDC__* dc = Module1.GetWindowDC(windowHandle);
            if (dc != null)
            {
                dependentScale.X = Module1.GetDeviceCaps(dc, LogPixelsX) / 96.0;
                dependentScale.Y = Module1.GetDeviceCaps(dc, LogPixelsY) / 96.0;
                Module1.ReleaseDC(windowHandle, dc);
            }
            return dependentScale;
        }

        private unsafe Vector GetDeviceIndependentScale()
        {
            CWnd* wnd = GetWnd();
            if (wnd != null)
            {
                return GetDeviceIndependentScale(new IntPtr(wnd->m_pHWnd));
            }
            return new Vector(1.0, 1.0);
        }
        internal virtual unsafe CWnd* GetWnd()
        {
            return (CWnd*)UnmanagedObject.ToPointer();
        }
        /// <summary>
        /// Disposal closes the window through Close rather than freeing the object directly.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
            Close();
        }

        /// <summary>
        /// Returns true only if the window holding focus after the call maps back to the same
        /// wrapped object, so a refused focus change gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Focus()
        {
            CWnd* wnd = GetWnd();
            Module1.CWndSetFocus(wnd);
            return Module1.CWndFromHandle(Module1.GetFocus()) == wnd;
        }
        public virtual unsafe System.Drawing.Icon Icon
        {
            get
            {
                CWnd* wnd = GetWnd();
                HICON__* hIcon = default(HICON__*);
                // Asks for the small icon first, then the big one; with no window or no icon the
                // getter returns null.
                if (wnd != null)
                {
                    hIcon = (HICON__*)Module1.SendMessageW(wnd->m_pHWnd, WmGetIcon, IconSmall, 0);
                    if (hIcon == null)
                    {
                        hIcon = (HICON__*)Module1.SendMessageW(wnd->m_pHWnd, WmGetIcon, IconBig, 0);
                        if (hIcon == null)
                        {
                            return null;
                        }
                    }
                }
                return hIcon == null ? null : System.Drawing.Icon.FromHandle((IntPtr)hIcon);
            }
            // Sets only the small icon, and value must be non-null.
            set
            {
                var icon = (HICON__*)value.Handle.ToPointer();
                Module1.SendMessageW(GetWnd()->m_pHWnd, WmSetIcon, IconSmall, icon);
            }
        }
        public virtual unsafe System.Windows.Size DeviceIndependentSize
        {
            // A zero handle is passed, so the scale comes from the whole screen's DC. Width and
            // height are truncated to int before scaling: 200.7 by 100 at 1.5 becomes 300 by 150
            // pixels. SwpNoMove keeps the position.
            set
            {
                Vector scale = GetDeviceIndependentScale(IntPtr.Zero);
                int width = (int)(scale.X * (int)value.Width);
                int height = (int)(scale.Y * (int)value.Height);
                Module1.CWndSetWindowPos(GetWnd(), null, 0, 0, width, height, SwpNoMove | SwpNoZOrder | SwpNoActivate);
            }
        }
        public virtual unsafe System.Windows.Point DeviceIndependentLocation
        {
            // Scaled the same way as DeviceIndependentSize; SwpNoSize keeps the current size.
            set
            {
                Vector scale = GetDeviceIndependentScale(IntPtr.Zero);
                int x = (int)(scale.X * (int)value.X);
                int y = (int)(scale.Y * (int)value.Y);
                Module1.CWndSetWindowPos(GetWnd(), null, x, y, 0, 0, SwpNoSize | SwpNoZOrder | SwpNoActivate);
            }
        }
        public virtual unsafe System.Drawing.Point Location
        {
            get
            {
                // Four ints laid out as left, top, right, bottom in screen coordinates, filled by
                // GetWindowRect.
                int* rect = stackalloc int[4];
                Module1.GetWindowRect(GetWnd()->m_pHWnd, (tagRECT*)rect);
                return new System.Drawing.Point(rect[0], rect[1]);
            }
            // Unlike DeviceIndependentLocation, this omits SwpNoActivate, so moving may also
            // activate the window.
            set
            {
                Module1.CWndSetWindowPos(GetWnd(), null, value.X, value.Y, 0, 0, SwpNoSize | SwpNoZOrder);
            }
        }
        public virtual unsafe System.Drawing.Size Size
        {
            get
            {
                int* rect = stackalloc int[4];
                Module1.GetWindowRect(GetWnd()->m_pHWnd, (tagRECT*)rect);
                // Outer size including the frame; for example, a rect from (100, 50) to (900, 650)
                // gives 800 by 600.
                return new System.Drawing.Size(rect[2] - rect[0], rect[3] - rect[1]);
            }
            set
            {
                Module1.CWndSetWindowPos(GetWnd(), null, 0, 0, value.Width, value.Height, SwpNoMove | SwpNoZOrder);
            }
        }
        public virtual unsafe bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.IsWindowVisible(GetWnd()->m_pHWnd) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // SwShow activates the window and shows it at its current size and position.
                var nCmdShow = !value ? SwHide : SwShow;
                Module1.CWndShowWindow(GetWnd(), nCmdShow);
            }
        }
        public virtual unsafe State WindowState
        {
            get
            {
                // Minimized is checked before maximized, and anything else reports Normal.
                if (Module1.IsIconic(GetWnd()->m_pHWnd) != 0)
                {
                    return State.Minimized;
                }
                if (Module1.IsZoomed(GetWnd()->m_pHWnd) != 0)
                {
                    return State.Maximized;
                }
                return State.Normal;
            }
            set
            {
                if (value == State.Minimized)
                {
                    Module1.CWndShowWindow(GetWnd(), SwMinimize);
                }
                else if (value == State.Maximized)
                {
                    Module1.CWndShowWindow(GetWnd(), SwMaximize);
                }
                else
                {
                    // Normal and any other value restore the window.
                    Module1.CWndShowWindow(GetWnd(), SwRestore);
                }
            }
        }
        public virtual unsafe System.IntPtr Handle
        {
            get
            {
                CWnd* pWnd = GetWnd();
                // Zero when no window is wrapped.
                return (pWnd != null) ? new IntPtr(pWnd->m_pHWnd) : IntPtr.Zero;
            }
        }
    }
}
