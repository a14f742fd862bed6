using System;
using System.Runtime.InteropServices;
namespace NordaRia.ApplicationServices
{
    public sealed class DocumentBeginCloseEventArgs : EventArgs
    {
        private bool m_veto;
        internal DocumentBeginCloseEventArgs()
        {
            m_veto = false;
        }

        // A handler calls Veto() to keep the document open.
        public void Veto()
        {
            m_veto = true;
        }

        public bool IsVetoed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_veto;
            }
        }
    }
}
