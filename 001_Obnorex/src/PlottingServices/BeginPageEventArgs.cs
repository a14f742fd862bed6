using System;

namespace NordaRia.PlottingServices
{
    /// <summary>Contains data specific to the BeginPage event.</summary>
	public class BeginPageEventArgs : EventArgs
    {
        PlotInfo       m_pPlotInfo;
        PlotPageInfo   m_pPlotPageInfo;
        bool           m_bLastPage;

        /// <summary>
        /// The values are stored as given and null is not rejected, so handlers should allow for a
        /// missing PlotPageInfo or PlotInfo.
        /// </summary>
        public BeginPageEventArgs(PlotPageInfo plotPageInfo, PlotInfo plotInfo, bool lastPage)
        {
            m_pPlotInfo = plotInfo;
            m_pPlotPageInfo = plotPageInfo;
            m_bLastPage = lastPage;
        }

        /// <summary>
        /// Private, so outside code must supply page data through the public constructor.
        /// </summary>
        private BeginPageEventArgs()
        {
            m_pPlotInfo = null;
            m_pPlotPageInfo = null;
            m_bLastPage = false;
        }

        /// <summary>
        /// Gets whether or not the page being plotted is the last to be plotted.
        /// </summary>
        public Boolean LastPage
        {
            get
            {
                return m_bLastPage;
            }
        }

        /// <summary>
        /// Gets the PlotPageInfo object.
        /// </summary>
        public PlotPageInfo PlotPageInfo
        {
            get
            {
                return m_pPlotPageInfo;
            }
        }

        /// <summary>
        /// Gets the PlotInfo object.
        /// </summary>
        public PlotInfo PlotInfo
        {
            get
            {
                return m_pPlotInfo;
            }
        }
    }
}
