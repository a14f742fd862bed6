using System;
namespace NordaRia.Windows
{
    /// <summary>The tray items of a status bar.</summary>
    public sealed class TrayItemCollection
    {
        /// <summary>
        /// Only stores the pointer and nothing here frees it, so the status bar must outlive this
        /// collection.
        /// </summary>
        private unsafe GcApStatusBar* m_pStatusBar;
        internal unsafe TrayItemCollection(GcApStatusBar* pStatusBar)
        {
            m_pStatusBar = pStatusBar;
        }
    }
}
