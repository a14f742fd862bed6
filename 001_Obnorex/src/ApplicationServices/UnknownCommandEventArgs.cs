using System;
namespace NordaRia.ApplicationServices
{
    public sealed class UnknownCommandEventArgs : EventArgs
    {
        private string m_globalCommandName;
        internal UnknownCommandEventArgs(string globalCommandName)
        {
            m_globalCommandName = globalCommandName;
        }
        public string GlobalCommandName
        {
            get
            {
                return m_globalCommandName;
            }
        }
    }
}
