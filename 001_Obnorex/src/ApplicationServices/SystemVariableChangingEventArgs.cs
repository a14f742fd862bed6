/*
 * Read-only event data holding just the system variable name supplied by the internal constructor.
 */
using System;
namespace NordaRia.ApplicationServices
{
    public sealed class SystemVariableChangingEventArgs : EventArgs
    {
        private string m_name;
        internal SystemVariableChangingEventArgs(string name)
        {
            m_name = name;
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
