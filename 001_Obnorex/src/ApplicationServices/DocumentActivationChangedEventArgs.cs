using System;
using System.Runtime.InteropServices;
namespace NordaRia.ApplicationServices
{
    public sealed class DocumentActivationChangedEventArgs : EventArgs
    {
        private bool m_newValue;
        internal DocumentActivationChangedEventArgs([MarshalAs(UnmanagedType.U1)] bool newValue)
        {
            m_newValue = newValue;
        }
        public bool NewValue
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_newValue;
            }
        }
    }
}
