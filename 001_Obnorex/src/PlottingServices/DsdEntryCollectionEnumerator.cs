using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Provides an enumerator capability for the DsdEntryCollection class.</summary>
    /// <remarks>
    /// DsdEntries which are part of a DsdEntryCollection are owned by the DsdData
    /// at which they are contained. Therefore their life-cycle is managed by the DsdData and
    /// there is no need (due to the risk of SEHExceptions or memory leaks) to invoke Dispose
    /// on them directly (unless you really want to destroy their underlying unmanaged code
    /// objected).
    /// </remarks>
    internal class DsdEntryCollectionEnumerator :IEnumerator
    {
        ///<summary>The Collection to be enumerated.</summary> 
        private DsdEntryCollection     m_col;
        ///<summary>This is the index for the enumerator location in the Collection.</summary> 
        private Int32                  m_i;

        /// <summary>Construct a new enumerator based on the given DsdEntryCollection.</summary>
        /// <param name="collection">The collection to enumerate over.</param>
        protected internal DsdEntryCollectionEnumerator(DsdEntryCollection collection)
        {
            if (collection == null)
            {
                throw new System.ArgumentNullException();
            }

            m_col = collection;
            // -1 sits before the first entry, so Current throws ArgumentOutOfRangeException until
            // MoveNext has been called.
            m_i = -1;
        }

        /// <summary>Moves the enumerator to the next element of the collection.</summary>
        /// <returns>True if there are more elements, false otherwise.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean MoveNext()
        {
            // Count is read again on every call, so the result follows the native array as it is
            // now. Past the end the index keeps growing and MoveNext keeps returning false.
            m_i++;
            return m_col.Count > m_i;
        }

        /// <summary>Sets the enumerator to its initial position, which is before the first entry in the collection.</summary>
        public virtual void Reset()
        {
            m_i = -1;
        }

        /// <summary>Gets the current element in the collection. The entry is OWNED by the owning
        /// DsdData and will automatically be destroyed by the owning collection or when its parent
        /// DsdData destroys its native code object. </summary>
        public virtual Object Current
        {
		    get
		    {
		        // Each read builds a new wrapper with autoDelete false, so two reads of one
		        // position give two different objects.
		        return m_col[m_i];
		    }
		}
    }
}
