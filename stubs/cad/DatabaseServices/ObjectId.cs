// Stand-in for the CAD's object id: refers to the id record (stub) of an object of an in-memory drawing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NordaRia.DatabaseServices
{
    public partial struct ObjectId
    {
        private readonly ObjectStub m_stub;

        internal ObjectId(ObjectStub stub)
        {
            m_stub = stub;
        }

        // From the pointer of an id record (see OldIdPtr); an unknown pointer gives the null id.
        public ObjectId(IntPtr value)
        {
            m_stub = ObjectStub.FromPointer(value);
        }

        public static ObjectId Null
        {
            get { return new ObjectId((ObjectStub)null); }
        }

        public bool IsNull
        {
            get { return m_stub == null; }
        }

        public bool IsValid
        {
            get { return m_stub != null && m_stub.Pointer != IntPtr.Zero && m_stub.Object != null; }
        }

        public bool IsErased
        {
            get { return m_stub != null && m_stub.Object != null && m_stub.Object.IsErased; }
        }

        public Handle Handle
        {
            get { return m_stub == null ? new Handle(0) : m_stub.Handle; }
        }

        public Database Database
        {
            get { return m_stub == null ? null : m_stub.Database; }
        }

        // Pointer of the id record: a GCHandle to it, valid while its database lives.
        internal IntPtr OldIdPtr
        {
            get { return m_stub == null ? IntPtr.Zero : m_stub.Pointer; }
        }

        // The object this id refers to, or null.
        internal DBObject GetObjectInternal()
        {
            return m_stub == null ? null : m_stub.Object;
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return ReferenceEquals(a.m_stub, b.m_stub);
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return !ReferenceEquals(a.m_stub, b.m_stub);
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId && ReferenceEquals(((ObjectId)obj).m_stub, m_stub);
        }

        public override int GetHashCode()
        {
            return m_stub == null ? 0 : m_stub.GetHashCode();
        }

        public override string ToString()
        {
            return "(" + OldIdPtr.ToInt64() + ")";
        }
    }

    // The id record of an object: its database, handle and the object itself (null for a handle reserved
    // with GetObjectId(true, ...)). Its pointer is a GCHandle to it, freed when the database is disposed.
    internal sealed partial class ObjectStub
    {
        private static readonly Dictionary<IntPtr, ObjectStub> s_byPointer = new Dictionary<IntPtr, ObjectStub>();

        private GCHandle m_gcHandle;

        internal ObjectStub(Database database, Handle handle, DBObject obj)
        {
            Database = database;
            Handle = handle;
            Object = obj;
            m_gcHandle = GCHandle.Alloc(this);
            Pointer = GCHandle.ToIntPtr(m_gcHandle);
            lock (s_byPointer)
            {
                s_byPointer.Add(Pointer, this);
            }
        }

        internal Database Database { get; private set; }

        internal Handle Handle { get; private set; }

        internal DBObject Object { get; set; }

        internal IntPtr Pointer { get; private set; }

        internal static ObjectStub FromPointer(IntPtr pointer)
        {
            if (pointer == IntPtr.Zero)
            {
                return null;
            }
            lock (s_byPointer)
            {
                ObjectStub stub;
                return s_byPointer.TryGetValue(pointer, out stub) ? stub : null;
            }
        }

        internal void Free()
        {
            if (Pointer == IntPtr.Zero)
            {
                return;
            }
            lock (s_byPointer)
            {
                s_byPointer.Remove(Pointer);
            }
            m_gcHandle.Free();
            Pointer = IntPtr.Zero;
        }
    }
}
