/*
 * Immutable mouse-down data for a status bar item: button, double-click flag, and X and Y
 * coordinates, all fixed by the internal constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    public sealed class StatusBarMouseDownEventArgs : EventArgs
    {
        private bool m_doubleclick;
        private int m_x;
        private int m_y;
        /// <summary>
        /// A MouseButtons value; as a flags enum it can combine several buttons.
        /// </summary>
        private MouseButtons m_button;
        internal StatusBarMouseDownEventArgs([MarshalAs(UnmanagedType.U1)] bool doubleclick, int x, int y, MouseButtons button)
        {
            m_doubleclick = doubleclick;
            m_x = x;
            m_y = y;
            m_button = button;
        }
        public MouseButtons Button
        {
            get
            {
                return m_button;
            }
        }

        /// <summary>
        /// True when the constructor was told the press was a double click; marshaled as one byte.
        /// </summary>
        public bool DoubleClick
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_doubleclick;
            }
        }
        public int Y
        {
            get
            {
                return m_y;
            }
        }
        public int X
        {
            get
            {
                return m_x;
            }
        }
    }
}
