/*
 * Menu entry that is itself a Menu, so it can carry sub-items, with text, icon, state flags and a
 * Click event. OnCommand raises Click only when the given id equals the item's stored id.
 */
using System;
using System.Runtime.InteropServices;
using Drawing = System.Drawing;
namespace NordaRia.Windows
{
    public class MenuItem : Menu
    {
        private string m_text;
        private string m_value;
        /// <summary>
        /// No constructor here sets Enabled, Visible or Checked, so a new item starts with all
        /// three false.
        /// </summary>
        private bool m_enabled;
        private bool m_visible;
        private bool m_checked;
        private Drawing.Icon m_icon;
        private uint m_id;
        private EventHandler m_pClickEvent;
        /// <summary>
        /// Raises Click with this item as sender when at least one handler is attached.
        /// </summary>
        internal void FireClick(EventArgs e)
        {
            if (m_pClickEvent != null)
            {
                m_pClickEvent(this, e);
            }
        }
        /// <summary>
        /// Any other id is ignored, so one command id can be offered to many items and reach only
        /// the matching one.
        /// </summary>
        internal void OnCommand(uint id)
        {
            if (id == m_id)
            {
                FireClick(new EventArgs());
            }
        }
        public event EventHandler Click
        {
            add
            {
                m_pClickEvent = (EventHandler)Delegate.Combine(m_pClickEvent, value);
            }
            remove
            {
                m_pClickEvent = (EventHandler)Delegate.Remove(m_pClickEvent, value);
            }
        }
        public Drawing.Icon Icon
        {
            get
            {
                return m_icon;
            }
            // The value must be non-null and exactly 16 by 16 pixels; a 32 by 32 icon throws
            // ArgumentException and leaves the old icon in place.
            set
            {
                if (value.Size != new Drawing.Size(16, 16))
                {
                    throw new ArgumentException("Icons must be 16x16 pixel in size.");
                }
                m_icon = value;
            }
        }
        public bool Checked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_checked;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_checked = value;
            }
        }

        public bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_visible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_visible = value;
            }
        }

        public bool Enabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_enabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_enabled = value;
            }
        }
        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                m_text = value;
            }
        }
    }
}
