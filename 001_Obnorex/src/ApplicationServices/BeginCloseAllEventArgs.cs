/*
 * Event data for a begin-close-all event, carrying one flag that handlers can set through
 * IsVetoed; it starts false.
 */
using System;
using System.Runtime.InteropServices;
namespace NordaRia.ApplicationServices
{
    public sealed class BeginCloseAllEventArgs : EventArgs
    {
        private bool m_veto;
        internal BeginCloseAllEventArgs()
        {
            m_veto = false;
        }

        public bool IsVetoed
        {
            // Marshaled as a single byte across interop.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_veto;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_veto = value;
            }
        }
    }
}
