using System;
namespace NordaRia.ApplicationServices
{
    public sealed class CommandEventArgs : EventArgs
    {
        private string m_globalCommandName;
        /// <summary>
        /// Only this assembly creates these args, and the command name cannot change after
        /// construction.
        /// </summary>
        internal CommandEventArgs(string globalCommandName)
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
