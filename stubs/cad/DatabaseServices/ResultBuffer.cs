// Stand-in for the CAD's result buffer: a list of typed values. Its ResbufObject is a GCHandle to the
// buffer itself, which native stand-ins turn back into the buffer (FromResbufObject).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    public sealed partial class ResultBuffer : DisposableWrapper, IEnumerable
    {
        private readonly List<TypedValue> m_values = new List<TypedValue>();
        private GCHandle m_gcHandle;

        public ResultBuffer()
        {
        }

        public ResultBuffer(params TypedValue[] values)
        {
            m_values.AddRange(values);
        }

        public void Add(TypedValue value)
        {
            m_values.Add(value);
        }

        public TypedValue[] AsArray()
        {
            return m_values.ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        // Allocated on first use, freed on Dispose.
        public IntPtr ResbufObject
        {
            get
            {
                if (!m_gcHandle.IsAllocated)
                {
                    m_gcHandle = GCHandle.Alloc(this);
                }
                return GCHandle.ToIntPtr(m_gcHandle);
            }
        }

        internal static ResultBuffer FromResbufObject(IntPtr resbufObject)
        {
            if (resbufObject == IntPtr.Zero)
            {
                return null;
            }
            return (ResultBuffer)GCHandle.FromIntPtr(resbufObject).Target;
        }

        protected override void Dispose(bool disposing)
        {
            if (m_gcHandle.IsAllocated)
            {
                m_gcHandle.Free();
            }
            base.Dispose(disposing);
        }
    }
}
