using System;

namespace NordaRia.PlottingServices
{
	/// <summary>Contains data specific to the EndDocument event.</summary>
	public class EndDocumentEventArgs : EventArgs
    {
        PlotCancelStatus m_status;

        /// <summary>
        /// Status is fixed at construction. There is no setter, so handlers can read it but cannot
        /// change it.
        /// </summary>
        public EndDocumentEventArgs(PlotCancelStatus status)
        {
            m_status = status;
        }

        private EndDocumentEventArgs()
        {
            m_status = PlotCancelStatus.Continue;
        }

        /// <summary>
        /// Gets the action following the EndDocument event.
        /// </summary>
        public PlotCancelStatus Status
        {
            get
            {
                return m_status;
            }
        }
    
    }
}
