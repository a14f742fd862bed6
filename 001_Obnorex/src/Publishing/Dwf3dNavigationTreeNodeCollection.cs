/*
 * Exposes an untyped ArrayList of navigation tree nodes through a bounds-checked indexer and a
 * Count, with no members that change the list.
 */
using System;
using System.Collections;
using NordaRia.Runtime;
namespace NordaRia.Publishing
{
    public sealed class Dwf3dNavigationTreeNodeCollection
    {
        private Dwf3dNavigationTreeNode m_node;

        private ArrayList m_TreeNodes = new ArrayList();
        public Dwf3dNavigationTreeNode this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. With 3 nodes, index 3 or -1 throws
                // ArgumentOutOfRangeException.
                if (index >= 0 && index < m_TreeNodes.Count)
                {
                    // Items are stored untyped, so each one is cast back, and a non-node item
                    // would throw InvalidCastException.
                    return (Dwf3dNavigationTreeNode)m_TreeNodes[index];
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public int Count
        {
            get
            {
                return m_TreeNodes.Count;
            }
        }
    }
}
