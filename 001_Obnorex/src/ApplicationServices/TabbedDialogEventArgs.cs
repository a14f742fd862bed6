/*
 * Event data for tabbed dialogs that keeps the raw tab extension manager pointer given to the
 * internal constructor and exposes a Hashtable to internal code through TabList.
 */
using System;
using System.Collections;
namespace NordaRia.ApplicationServices
{
    public sealed class TabbedDialogEventArgs : EventArgs
    {
        private Hashtable m_tabs;
        private unsafe CGdUiTabExtensionManager* m_pTabMgr;

        internal unsafe TabbedDialogEventArgs(CGdUiTabExtensionManager* pTabMgr)
        {
            m_pTabMgr = pTabMgr;
        }
        internal Hashtable TabList
        {
            get
            {
                return m_tabs;
            }
        }
    }
}
