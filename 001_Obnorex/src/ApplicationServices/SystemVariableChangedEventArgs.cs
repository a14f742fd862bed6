/*
 * Read-only event data naming a system variable and carrying a changed flag, both fixed at
 * construction; only code in this assembly creates instances.
 */
using System;
using System.Runtime.InteropServices;
namespace NordaRia.ApplicationServices
{
    public sealed class SystemVariableChangedEventArgs : EventArgs
    {
        private bool m_changed;
        private string m_name;
        internal SystemVariableChangedEventArgs([MarshalAs(UnmanagedType.U1)] bool changed, string name)
        {
            m_changed = changed;
            m_name = name;
        }

        /// <summary>
        /// Reports the flag given to the constructor; nothing in this class computes it.
        /// </summary>
        public bool Changed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_changed;
            }
        }
        public string Name
        {
            get
            {
                return m_name;
            }
        }
    }
}
