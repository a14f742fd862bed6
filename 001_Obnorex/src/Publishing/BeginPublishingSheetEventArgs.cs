using System;
using NordaRia.PlottingServices;

namespace NordaRia.Publishing
{
    /// <summary>Contains data specific to the BeginPublishingSheet event.</summary>
    public class BeginPublishingSheetEventArgs : EventArgs
    {
        private PlotLogger m_plotlogger;
        private DsdEntry m_dsdentry;
        private string m_uniqueid;

        /// <summary>
        /// Internal, so only this assembly creates these. This overload leaves the logger, entry
        /// and id all null.
        /// </summary>
        internal BeginPublishingSheetEventArgs()
        {
            m_plotlogger = null;
            m_dsdentry = null;
            m_uniqueid = null;
        }

        /// <summary>
        /// The values are stored as given with no null checks, so handlers should allow for a null
        /// logger, DSD entry or unique id.
        /// </summary>
        internal BeginPublishingSheetEventArgs(PlotLogger plotlogger, DsdEntry dsdentry, String uniqueid)
        {
            m_plotlogger = plotlogger;
            m_dsdentry = dsdentry;
            m_uniqueid = uniqueid;
        }

        /// <summary>
        /// Retrieves the current plot log file's information.
        /// </summary>
        public PlotLogger PlotLogger
        {
            get
            {
                return m_plotlogger;
            }
        }

        /// <summary>
        /// Gets the publish job's unique job ID.
        /// </summary>
        public string UniqueId
        {
            get
            {
                return m_uniqueid;
            }
        }

        /// <summary>
        /// Gets the DSD Entry corresponding to the sheet that is about to plot.
        /// </summary>
        public DsdEntry DsdEntry
        {
            get
            {
                return m_dsdentry;
            }
        }
    }
}
