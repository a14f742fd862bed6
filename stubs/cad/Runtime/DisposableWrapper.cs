// Stand-in for the CAD's managed wrapper base class: holds the pointer of the wrapped (stand-in) object and deletes it on Dispose when it owns it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NordaRia.Runtime
{
    public partial class DisposableWrapper : IDisposable
    {
        // Live wrappers by their unmanaged pointer, so that RXObject.Create can hand back the wrapper of a pointer.
        private static readonly Dictionary<IntPtr, WeakReference> s_wrappers = new Dictionary<IntPtr, WeakReference>();

        private IntPtr m_unmanagedObject;
        private bool m_autoDelete;

        protected DisposableWrapper()
        {
        }

        protected DisposableWrapper(IntPtr unmanagedObject, bool autoDelete)
        {
            AttachUnmanagedObject(unmanagedObject, autoDelete);
        }

        public IntPtr UnmanagedObject
        {
            get { return m_unmanagedObject; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_unmanagedObject == IntPtr.Zero)
            {
                return;
            }
            if (m_autoDelete)
            {
                DeleteUnmanagedObject();
            }
            Unregister();
            m_unmanagedObject = IntPtr.Zero;
            m_autoDelete = false;
        }

        // Frees the wrapped object; the default wraps nothing that needs freeing.
        protected virtual void DeleteUnmanagedObject()
        {
        }

        public static DisposableWrapper Create(Type type, IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
            {
                return null;
            }
            return (DisposableWrapper)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { unmanagedPointer, autoDelete }, null);
        }

        // Sets the wrapped pointer after construction (for wrappers whose pointer is a handle to themselves).
        internal void AttachUnmanagedObject(IntPtr unmanagedObject, bool autoDelete)
        {
            Unregister();
            m_unmanagedObject = unmanagedObject;
            m_autoDelete = autoDelete;
            if (unmanagedObject != IntPtr.Zero)
            {
                lock (s_wrappers)
                {
                    s_wrappers[unmanagedObject] = new WeakReference(this);
                }
            }
        }

        internal static DisposableWrapper Lookup(IntPtr unmanagedObject)
        {
            lock (s_wrappers)
            {
                WeakReference wr;
                if (s_wrappers.TryGetValue(unmanagedObject, out wr))
                {
                    return wr.Target as DisposableWrapper;
                }
            }
            return null;
        }

        private void Unregister()
        {
            if (m_unmanagedObject == IntPtr.Zero)
            {
                return;
            }
            lock (s_wrappers)
            {
                WeakReference wr;
                if (s_wrappers.TryGetValue(m_unmanagedObject, out wr) && ReferenceEquals(wr.Target, this))
                {
                    s_wrappers.Remove(m_unmanagedObject);
                }
            }
        }
    }
}
