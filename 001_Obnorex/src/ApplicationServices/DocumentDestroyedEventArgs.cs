using System;
namespace NordaRia.ApplicationServices
{
    public sealed class DocumentDestroyedEventArgs : EventArgs
    {
        private string m_fileName;
        internal DocumentDestroyedEventArgs(string fileName)
        {
            m_fileName = fileName;
        }
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }
    }
}
