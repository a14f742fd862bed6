// Stand-in for the CAD's drawing-database object: an in-memory object with id, handle, erased flag and extended data.
// Disposing it does not remove it from its drawing: every GetObject hands out the same object.
using System;
using System.Collections.Generic;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    public abstract partial class DBObject : RXObject
    {
        private ObjectStub m_stub;
        private ObjectId m_ownerId;
        private bool m_erased;
        private List<TypedValue> m_xdata = new List<TypedValue>();

        protected DBObject()
        {
        }

        protected internal DBObject(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
        {
        }

        public ObjectId ObjectId
        {
            get { return new ObjectId(m_stub); }
        }

        public ObjectId Id
        {
            get { return new ObjectId(m_stub); }
        }

        public Handle Handle
        {
            get { return m_stub == null ? new Handle(0) : m_stub.Handle; }
        }

        public Database Database
        {
            get { return m_stub == null ? null : m_stub.Database; }
        }

        public bool IsErased
        {
            get { return m_erased; }
        }

        public void Erase()
        {
            Erase(true);
        }

        public void Erase(bool erasing)
        {
            m_erased = erasing;
        }

        // Objects of the in-memory drawing are always open for write.
        public void UpgradeOpen()
        {
        }

        public bool IsWriteEnabled
        {
            get { return true; }
        }

        // All application groups (each a 1001 name followed by its values), or null when there are none.
        // Setting replaces the groups of the applications named in the new buffer; a group with no values removes it.
        public ResultBuffer XData
        {
            get
            {
                return m_xdata.Count == 0 ? null : new ResultBuffer(m_xdata.ToArray());
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                foreach (var group in SplitGroups(value.AsArray()))
                {
                    string appName = (string)group[0].Value;
                    int start, count;
                    FindGroup(appName, out start, out count);
                    if (start >= 0)
                    {
                        m_xdata.RemoveRange(start, count);
                    }
                    else
                    {
                        start = m_xdata.Count;
                    }
                    if (group.Count > 1)
                    {
                        m_xdata.InsertRange(start, group);
                    }
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            int start, count;
            FindGroup(applicationName, out start, out count);
            if (start < 0)
            {
                return null;
            }
            return new ResultBuffer(m_xdata.GetRange(start, count).ToArray());
        }

        // Called by the database when the object is added to it.
        internal void SetResidence(ObjectStub stub, ObjectId ownerId)
        {
            m_stub = stub;
            m_ownerId = ownerId;
        }

        // A copy of the object that belongs to no drawing.
        internal DBObject CloneDetached()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.m_stub = null;
            copy.m_ownerId = ObjectId.Null;
            copy.m_erased = false;
            copy.m_xdata = new List<TypedValue>(m_xdata);
            copy.OnCloned();
            return copy;
        }

        // Gives a fresh copy its own copies of the mutable state it holds.
        internal virtual void OnCloned()
        {
        }

        private void FindGroup(string applicationName, out int start, out int count)
        {
            start = -1;
            count = 0;
            for (int i = 0; i < m_xdata.Count; i++)
            {
                if (m_xdata[i].TypeCode != (short)DxfCode.ExtendedDataRegAppName)
                {
                    continue;
                }
                if (start >= 0)
                {
                    count = i - start;
                    return;
                }
                if (string.Equals((string)m_xdata[i].Value, applicationName, StringComparison.OrdinalIgnoreCase))
                {
                    start = i;
                }
            }
            if (start >= 0)
            {
                count = m_xdata.Count - start;
            }
        }

        private static List<List<TypedValue>> SplitGroups(TypedValue[] values)
        {
            var groups = new List<List<TypedValue>>();
            foreach (var value in values)
            {
                if (value.TypeCode == (short)DxfCode.ExtendedDataRegAppName)
                {
                    if (!(value.Value is string))
                    {
                        throw new Runtime.Exception(ErrorStatus.InvalidInput);
                    }
                    groups.Add(new List<TypedValue>());
                }
                else if (groups.Count == 0)
                {
                    // Extended data must start with an application name.
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                groups[groups.Count - 1].Add(value);
            }
            return groups;
        }
    }
}
