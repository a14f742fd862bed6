/*
 * Carries the reason a tray bubble window closed to its Closed handlers; the internal constructor
 * sets the reason once and the property only reads it.
 */
using System;
namespace NordaRia.Windows
{
    public sealed class TrayItemBubbleWindowClosedEventArgs : EventArgs
    {
        private TrayItemBubbleWindowCloseReason m_closeReason;
        internal TrayItemBubbleWindowClosedEventArgs(TrayItemBubbleWindowCloseReason closeReason)
        {
            m_closeReason = closeReason;
        }
        public TrayItemBubbleWindowCloseReason CloseReason
        {
            get
            {
                return m_closeReason;
            }
        }
    }
}
