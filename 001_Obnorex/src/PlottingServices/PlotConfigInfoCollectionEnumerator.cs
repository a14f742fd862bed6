using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Provides an enumerator capability for the PlotConfigInfoCollection class.</summary>
    internal class PlotConfigInfoCollectionEnumerator : IEnumerator
    {
        ///<summary>The Collection to be enumerated.</summary> 
        private PlotConfigInfoCollection m_col;
        ///<summary>This is the index for the enumerator location in the Collection.</summary> 
        private Int32 m_i;

        /// <summary>Construct a new enumerator based on the given PlotConfigInfoCollection.</summary>
        /// <param name="collection">The collection to enumerate over.</param>
        protected internal PlotConfigInfoCollectionEnumerator(PlotConfigInfoCollection collection)
        {
            if (collection == null)
            {
                throw new System.ArgumentNullException();
            }

            m_col = collection;
            // -1 sits before the first item, so Current throws ArgumentOutOfRangeException until
            // MoveNext has run.
            m_i = -1;
        }

        /// <summary>Moves the enumerator to the next element of the collection.</summary>
        /// <returns>True if there are more elements, false otherwise.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean MoveNext()
        {
            m_i++;
            // Count is read again on every call. Past the end the index keeps growing and the
            // result stays false.
            return m_col.Count > m_i;
        }

        /// <summary>Sets the enumerator to its initial position, which is before the first entry in the collection.</summary>
        public virtual void Reset()
        {
            m_i = -1;
        }

        /// <summary>Gets the current element in the collection.</summary>
        public virtual Object Current
        {
            get
            {
                // Each read wraps the native item anew with autoDelete false, so the caller does
                // not own it.
                return m_col[m_i];
            }
        }
    }
}
