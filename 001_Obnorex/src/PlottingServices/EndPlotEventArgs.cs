using System;

namespace NordaRia.PlottingServices
{
	/// <summary>Contains data specific to the EndPlot event.</summary>
	public class EndPlotEventArgs : EventArgs
    {
        private PlotCancelStatus m_status;

        /// <summary>
        /// Read-only after construction. The private constructor's Continue default can only be
        /// reached from inside this class.
        /// </summary>
        public EndPlotEventArgs(PlotCancelStatus status)
        {
            m_status = status;
        }

        private EndPlotEventArgs()
        {
            m_status = PlotCancelStatus.Continue;
        }

        /// <summary>
        /// Gets whether or not plotting should continue.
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
