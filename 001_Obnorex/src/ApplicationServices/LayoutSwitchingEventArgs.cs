using System;
namespace NordaRia.ApplicationServices
{
    public sealed class LayoutSwitchingEventArgs : EventArgs
    {
        private string m_newName;
        private string m_oldName;
        internal LayoutSwitchingEventArgs(string newName, string oldName)
        {
            m_newName = newName;
            m_oldName = oldName;
        }
        public string NewName
        {
            get
            {
                return m_newName;
            }
        }
        public string OldName
        {
            get
            {
                return m_oldName;
            }
        }
    }
}
