using System;

namespace NordaRia.PlottingServices
{
    /// <summary>Contains data specific to the EndPage event.</summary>
	public class EndPageEventArgs : EventArgs
    {
        private SheetCancelStatus m_status;

        /// <summary>
        /// Carries a SheetCancelStatus, unlike EndPlot and EndDocument, which carry
        /// PlotCancelStatus. It is read-only after construction.
        /// </summary>
        public EndPageEventArgs(SheetCancelStatus status)
        {
            m_status = status;
        }

        private EndPageEventArgs()
        {
            m_status = SheetCancelStatus.Continue;
        }

        /// <summary>
        /// Gets whether or not plotting should continue.
        /// </summary>
        public SheetCancelStatus Status
        {
            get
            {
                return m_status;
            }
        }
    }
}
