/*
 * IList view over a Menu's m_menuItems list. The constructor creates that list on first use, so
 * every collection built for the same owner shares one ArrayList and sees the others' changes. The
 * public typed members forward straight to that ArrayList.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace NordaRia.Windows
{
    public sealed class MenuItemCollection : IList
    {
        protected Menu m_owner;
        public void CopyTo(MenuItem[] array, int index)
        {
            m_owner.m_menuItems.CopyTo(array, index);
        }

        void global::System.Collections.ICollection.CopyTo(Array array, int index)
        {
        }
        /// <summary>
        /// Index may equal Count to append; a negative or larger index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, MenuItem value)
        {
            m_owner.m_menuItems.Insert(index, value);
        }

        void global::System.Collections.IList.Insert(int index, object value)
        {
        }
        /// <summary>
        /// Removes the first occurrence, matched by Equals; an item not in the list leaves it
        /// unchanged.
        /// </summary>
        public void Remove(MenuItem value)
        {
            m_owner.m_menuItems.Remove(value);
        }

        void global::System.Collections.IList.Remove(object value)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Contains(MenuItem value)
        {
            return m_owner.m_menuItems.Contains(value);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool System.Collections.IList.Contains(object value)
        {
            return false;
        }
        /// <summary>
        /// Returns -1 when the item is not present.
        /// </summary>
        public int IndexOf(MenuItem value)
        {
            return m_owner.m_menuItems.IndexOf(value);
        }

        int global::System.Collections.IList.IndexOf(object value)
        {
            return -1;
        }
        /// <summary>
        /// Returns the zero-based index of the appended item, for example 2 when the list already
        /// held two items.
        /// </summary>
        public int Add(MenuItem value)
        {
            return m_owner.m_menuItems.Add(value);
        }

        int global::System.Collections.IList.Add(object value)
        {
            return -1;
        }

        bool global::System.Collections.ICollection.IsSynchronized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        object global::System.Collections.ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }

        object global::System.Collections.IList.this[int index]
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Creating the list here is what makes m_menuItems non-null for Menu and for
        /// ContextMenuExtension.getMenuItems; before any collection exists it is null.
        /// </summary>
        public MenuItemCollection(Menu owner)
        {
            m_owner = owner;
            if (m_owner.m_menuItems == null)
            {
                m_owner.m_menuItems = new ArrayList();
            }
        }
        public IEnumerator GetEnumerator()
        {
            return m_owner.m_menuItems.GetEnumerator();
        }
        public void RemoveAt(int index)
        {
            m_owner.m_menuItems.RemoveAt(index);
        }
        public void Clear()
        {
            m_owner.m_menuItems.Clear();
        }
        /// <summary>
        /// Get casts the stored object to MenuItem; an index below zero, or at or past Count,
        /// throws ArgumentOutOfRangeException from ArrayList.
        /// </summary>
        public MenuItem this[int index]
        {
            get
            {
                return (MenuItem)m_owner.m_menuItems[index];
            }
            set
            {
                m_owner.m_menuItems[index] = value;
            }
        }

        /// <summary>
        /// Both flags report the underlying ArrayList; for the list created in the constructor both
        /// are false.
        /// </summary>
        public bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_owner.m_menuItems.IsReadOnly;
            }
        }

        public bool IsFixedSize
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_owner.m_menuItems.IsFixedSize;
            }
        }
        public int Count
        {
            get
            {
                return m_owner.m_menuItems.Count;
            }
        }
    }
}
