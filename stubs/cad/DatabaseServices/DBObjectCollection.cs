// Stand-in for the CAD's list of drawing objects; disposing the list leaves the objects alone.
using System;
using System.Collections.ObjectModel;

namespace NordaRia.DatabaseServices
{
    public partial class DBObjectCollection : Collection<DBObject>, IDisposable
    {
        public DBObjectCollection()
        {
        }

        public void Dispose()
        {
        }
    }
}
