using System;
using NordaRia.DatabaseServices;
namespace NordaRia.ApplicationServices
{
    public sealed class DrawingOpenEventArgs : EventArgs
    {
        private Database m_database;
        private string m_fileName;
        internal DrawingOpenEventArgs(Database database, string fileName)
        {
            m_database = database;
            m_fileName = fileName;
        }
        public Database Database
        {
            get
            {
                return m_database;
            }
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
