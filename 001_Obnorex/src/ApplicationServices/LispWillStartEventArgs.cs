using System;
namespace NordaRia.ApplicationServices
{
    public sealed class LispWillStartEventArgs : EventArgs
    {
        private string m_firstLine;
        internal LispWillStartEventArgs(string firstLine)
        {
            m_firstLine = firstLine;
        }
        public string FirstLine
        {
            get
            {
                return m_firstLine;
            }
        }
    }
}
