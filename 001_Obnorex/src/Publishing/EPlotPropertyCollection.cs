/*
 * Keeps EPlotProperty items in an untyped ArrayList. It exposes them through a bounds-checked
 * indexer, Count, Clear and the ICollection synchronization members. The indexer only reads or
 * replaces existing slots, so it never changes Count.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.Publishing
{
    public sealed partial class EPlotPropertyCollection : ICollection, IEnumerable
    {
        private ArrayList m_properties;
        public EPlotPropertyCollection()
        {
            m_properties = new ArrayList();
        }
        public void Clear()
        {
            m_properties.Clear();
        }
        public EPlotProperty this[int index]
        {
            get
            {
                // Valid indexes are 0 to Count - 1. With two items, index 2 throws
                // ArgumentOutOfRangeException.
                if (index >= 0 && index < m_properties.Count)
                {
                    return (EPlotProperty)m_properties[index];
                }
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                // The setter replaces an existing element only. Assigning at index Count throws
                // instead of appending.
                if (index >= 0 && index < m_properties.Count)
                {
                    m_properties[index] = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        public int Count
        {
            get
            {
                return m_properties.Count;
            }
        }
        public object SyncRoot
        {
            get
            {
                // Hands out the inner list's lock object so callers can lock around enumeration or
                // multi-step edits.
                return m_properties.SyncRoot;
            }
        }
        public bool IsSynchronized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Always reports false, because none of the shown members take a lock themselves.
                return false;
            }
        }
    }
}
