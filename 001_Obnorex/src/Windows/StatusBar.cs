/*
 * Holds a raw GcApStatusBar pointer passed to the internal Create factory and hands it to the pane
 * and tray item collections. Nothing in this class frees the pointer or checks it for null.
 */
using System;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    [Wrapper("GcApStatusBar")]
    public sealed class StatusBar
    {
        private unsafe GcApStatusBar* m_pImpObj;
        internal static unsafe StatusBar Create(GcApStatusBar* impObj)
        {
            return new StatusBar(impObj);
        }
        internal unsafe GcApStatusBar* GetImpObj()
        {
            return m_pImpObj;
        }
        protected unsafe StatusBar(GcApStatusBar* impObj)
        {
            m_pImpObj = impObj;
        }
        public Window Window
        {
            get
            {
                throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// Each read builds a new collection over the same pointer, so two reads return different
        /// objects that view the same status bar.
        /// </summary>
        public TrayItemCollection TrayItems
        {
            get
            {
                unsafe
                {
                    return new TrayItemCollection(m_pImpObj);
                }
            }
        }
        public PaneCollection Panes
        {
            get
            {
                unsafe
                {
                    return new PaneCollection(m_pImpObj);
                }
            }
        }
    }
}
