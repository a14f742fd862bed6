/*
 * Context menu that raises a Popup event and reuses Menu's item list. Dispose() runs
 * Dispose(true), which calls Destroy, then suppresses finalization; a derived class can override
 * Dispose(bool) to add cleanup.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace NordaRia.Windows
{
    public partial class ContextMenuExtension : Menu, IDisposable
    {
        /// <summary>
        /// Static and set to zero in the static constructor, so IssueMenuId returns the same value
        /// for every instance.
        /// </summary>
        private static uint m_menuID;
        private EventHandler m_pPopupEvent;
        private string m_title;
        private unsafe ContextMenuExtImpl* m_imp;
        static ContextMenuExtension()
        {
            m_menuID = 0u;
        }
        /// <summary>
        /// Invokes subscribers with this extension as sender; does nothing when none are attached.
        /// </summary>
        internal void FirePopup(EventArgs e)
        {
            if (m_pPopupEvent != null)
            {
                m_pPopupEvent(this, e);
            }
        }
        internal override uint IssueMenuId()
        {
            return m_menuID;
        }
        /// <summary>
        /// Returns the inherited list, which stays null until the MenuItems property has been read
        /// once.
        /// </summary>
        internal ArrayList getMenuItems()
        {
            return m_menuItems;
        }
        public event EventHandler Popup
        {
            add
            {
                m_pPopupEvent = (EventHandler)Delegate.Combine(m_pPopupEvent, value);
            }
            remove
            {
                m_pPopupEvent = (EventHandler)Delegate.Remove(m_pPopupEvent, value);
            }
        }
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
