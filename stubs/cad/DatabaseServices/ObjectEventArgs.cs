// Stand-in for the CAD's object event (Database.ObjectAppended).
using System;

namespace NordaRia.DatabaseServices
{
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public partial class ObjectEventArgs : EventArgs
    {
        private readonly DBObject m_dbObject;

        public ObjectEventArgs(DBObject dbObject)
        {
            m_dbObject = dbObject;
        }

        public DBObject DBObject
        {
            get { return m_dbObject; }
        }
    }
}
