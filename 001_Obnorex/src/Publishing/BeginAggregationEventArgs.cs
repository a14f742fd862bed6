using System;
using NordaRia.PlottingServices;

namespace NordaRia.Publishing
{
    /// <summary>Contains data specific to the BeginAggregation event.</summary>
    public class BeginAggregationEventArgs : EventArgs
    {
        private string m_dwfpassword;
        private string m_dwffilename;
        private PlotLogger m_plotlogger;
        /// <summary>
        /// The aggregation-info pointer is stored, but no member here exposes it.
        /// </summary>
        private IntPtr m_pPublishAggregationInfo;

        /// <summary>
        /// The parameterless form leaves the password, file name and logger null and the pointer
        /// zero.
        /// </summary>
        internal unsafe BeginAggregationEventArgs()
        {
            m_dwfpassword = null;
            m_dwffilename = null;
            m_plotlogger = null;
            m_pPublishAggregationInfo = IntPtr.Zero;
        }

        /// <summary>
        /// Unlike the other publishing args, the native pointer comes first here, before the
        /// strings and the logger.
        /// </summary>
        internal BeginAggregationEventArgs(IntPtr publishAggregationInfo, string dwfpassword, string dwffilename,
            PlotLogger plotlogger)
        {
            m_dwfpassword = dwfpassword;
            m_dwffilename = dwffilename;
            m_plotlogger = plotlogger;
            m_pPublishAggregationInfo = publishAggregationInfo;
        }

        /// <summary>
        /// Gets the password of the aggregated DWF file.
        /// </summary>
        public string DwfPassword
        {
            get
            {
                // This is returned as passed to the constructor, and is null after the
                // parameterless one.
                return m_dwfpassword;
            }
        }

        /// <summary>
        /// Gets the file name of the aggregated DWF file.
        /// </summary>
        public string DwfFileName
        {
            get
            {
                // This is null when the args were built with the parameterless constructor.
                return m_dwffilename;
            }
        }

        /// <summary>
        /// Gets the current plot log file information.
        /// </summary>
        public PlotLogger PlotLogger
        {
            get
            {
                return m_plotlogger;
            }
        }

        /// <summary>
        /// Adds a list of properties to the aggregated DWF file.
        /// </summary>
        /// <param name="properties">The list of properties to be added.</param>
        /// <remarks>Not currently supported.</remarks>
        public void AddGlobalPropertyRange(EPlotProperty properties)
        {
        }

        /// <summary> Adds a list of resources to the aggregated DWF file.</summary>
        /// <param name="resources">The resource list to be added.</param>
        /// <remarks>Not currently supported.</remarks>
        public void AddGlobalResourceRange(EPlotResource resources)
        {
        }
    }
}
