using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace NordaRia.Publishing
{
    /// <summary>
    /// This class implements a collection of EPlotAttribute objects.
    /// </summary>
    /// <remarks>
    /// Allows you to write an attribute into the XML; typically this is at the 'file' level
    /// of the XML meaning the attribute is not reader specific and applies for all readers. 
    /// However it is conceivable that you would write a reader specific attribute, in which case
    /// you might write it at the 'sheet' level with the m_ns value matching that of the
    /// reader (so the reader sees the attribute as being specific to it).
    /// Order of Attributes does not matter.
    /// Attributes will only be written if they have a valid (set) Name.
    /// </remarks>
    public sealed class EPlotAttributeCollection : System.Collections.ICollection
    {
        /// <summary>
        /// Untyped list. The indexer casts each item to EPlotAttribute on read and only accepts
        /// EPlotAttribute on write.
        /// </summary>
        private ArrayList m_attributes;

        /// <summary>
        /// Initializes a new instance of the EPlotAttributeCollection class.
        /// </summary>
        public EPlotAttributeCollection()
        {
            m_attributes = new ArrayList();
        }

        /// <summary>
        /// Gets or Sets a specified index.
        /// </summary>
        public EPlotAttribute this[Int32 index]
        {
            get
            {
                if (index >= 0 && index < m_attributes.Count)
                {
                    return (EPlotAttribute)m_attributes[index];
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // Replaces an existing entry only. An index equal to Count throws rather than
            // appending, and a rejected write leaves the list unchanged.
            set
            {
                if (index >= 0 && index < m_attributes.Count)
                {
                    m_attributes[index] = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the EPlotAttributeCollection.
        /// </summary>
        public System.Int32 Count
        {
            get
            {
                return m_attributes.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return m_attributes.SyncRoot;
            }
        }

        /// <summary>
        /// Always false, because the list is not wrapped. Callers that share an instance across
        /// threads must lock on SyncRoot themselves.
        /// </summary>
        public bool IsSynchronized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Copies in list order, starting at array[index]. ArrayList.CopyTo throws if the target is
        /// too small or its element type does not fit.
        /// </summary>
        public void CopyTo(Array array, Int32 index)
        {
            m_attributes.CopyTo(array, index);
        }

        /// <summary>
        /// The ArrayList enumerator throws if an entry is replaced through the indexer while
        /// enumeration is in progress.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_attributes.GetEnumerator();
        }
    }
}
