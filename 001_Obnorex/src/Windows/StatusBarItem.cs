/*
 * Base wrapper for a status bar item over an unmanaged GcStatusBarItem, exposing MouseDown and
 * Deleted events. The internal Fire methods raise them with this item as sender and do nothing
 * when no handler is attached.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    [Wrapper("GcStatusBarItem")]
    public partial class StatusBarItem : DisposableWrapper
    {
        private StatusBarMouseDownEventHandler m_pMouseDownEvent;
        private EventHandler m_pDeletedEvent;
        /// <summary>
        /// Factory for plain items; Pane has its own Create that builds the subclass.
        /// </summary>
        internal static StatusBarItem Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
        {
            return new StatusBarItem(unmanagedPointer, autoDelete);
        }
        internal unsafe GcStatusBarItem* GetImpObj()
        {
            return (GcStatusBarItem*)UnmanagedObject.ToPointer();
        }
        /// <summary>
        /// Passes the mouse data unchanged to every MouseDown handler in subscription order.
        /// </summary>
        internal void FireMouseDown(StatusBarMouseDownEventArgs e)
        {
            if (m_pMouseDownEvent != null)
            {
                m_pMouseDownEvent(this, e);
            }
        }
        /// <summary>
        /// Deleted carries plain EventArgs, so handlers learn which item went away from the sender.
        /// </summary>
        internal void FireDeleted(EventArgs e)
        {
            if (m_pDeletedEvent != null)
            {
                m_pDeletedEvent(this, e);
            }
        }
        public event EventHandler Deleted
        {
            add
            {
                m_pDeletedEvent = (EventHandler)Delegate.Combine(m_pDeletedEvent, value);
            }
            remove
            {
                m_pDeletedEvent = (EventHandler)Delegate.Remove(m_pDeletedEvent, value);
            }
        }
        public event StatusBarMouseDownEventHandler MouseDown
        {
            add
            {
                m_pMouseDownEvent = (StatusBarMouseDownEventHandler)Delegate.Combine(m_pMouseDownEvent, value);
            }
            remove
            {
                m_pMouseDownEvent = (StatusBarMouseDownEventHandler)Delegate.Remove(m_pMouseDownEvent, value);
            }
        }
    }
}
