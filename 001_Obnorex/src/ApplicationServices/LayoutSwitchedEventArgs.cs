using System;
namespace NordaRia.ApplicationServices
{
    public sealed class LayoutSwitchedEventArgs : EventArgs
    {
        private string m_name;
        internal LayoutSwitchedEventArgs(string name)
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
