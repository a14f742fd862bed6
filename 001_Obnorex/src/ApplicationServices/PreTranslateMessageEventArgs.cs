/*
 * Wraps a Windows message for pre-translation handlers, with a Handled flag that starts false and
 * a Message that handlers may replace.
 */
using System;
using System.Runtime.InteropServices;
namespace NordaRia.ApplicationServices
{
    public sealed class PreTranslateMessageEventArgs : EventArgs
    {
        private System.Windows.Interop.MSG m_msg;
        private bool m_handled;
        internal PreTranslateMessageEventArgs(System.Windows.Interop.MSG msg)
        {
            m_msg = msg;
            m_handled = false;
        }

        public bool Handled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_handled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_handled = value;
            }
        }
        /// <summary>
        /// MSG is a struct, so the getter returns a copy; to change the message a handler must
        /// assign a whole modified MSG back through the setter.
        /// </summary>
        public System.Windows.Interop.MSG Message
        {
            get
            {
                return m_msg;
            }
            set
            {
                m_msg = value;
            }
        }
    }
}
