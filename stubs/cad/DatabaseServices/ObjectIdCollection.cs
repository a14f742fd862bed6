// Stand-in for the CAD's list of object ids.
using System;
using System.Collections.ObjectModel;

namespace NordaRia.DatabaseServices
{
    public partial class ObjectIdCollection : Collection<ObjectId>, IDisposable
    {
        public ObjectIdCollection()
        {
        }

        /// <summary>
        /// Nothing is freed here, unlike the CAD's list, which releases native memory.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
