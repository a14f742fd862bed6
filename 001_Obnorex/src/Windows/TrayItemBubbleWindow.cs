/*
 * Keeps the Closed handlers of a tray bubble window in one delegate field: add and remove combine
 * into it or take out of it, and FireClosed invokes the combined list with this window as sender.
 */
using System;
namespace NordaRia.Windows
{
    public sealed class TrayItemBubbleWindow
    {
        private TrayItemBubbleWindowClosedEventHandler m_pClosedEvent;
        internal void FireClosed(TrayItemBubbleWindowClosedEventArgs e)
        {
            // The field is null while nobody is subscribed, so this check keeps FireClosed from
            // throwing.
            if (m_pClosedEvent != null)
            {
                m_pClosedEvent(this, e);
            }
        }
        public event TrayItemBubbleWindowClosedEventHandler Closed
        {
            add
            {
                m_pClosedEvent = (TrayItemBubbleWindowClosedEventHandler)Delegate.Combine(m_pClosedEvent, value);
            }
            remove
            {
                m_pClosedEvent = (TrayItemBubbleWindowClosedEventHandler)Delegate.Remove(m_pClosedEvent, value);
            }
        }
    }
}
