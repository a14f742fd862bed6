using System;
using NordaRia.PlottingServices;

namespace NordaRia.Publishing
{
    /// <summary>Contains data specific to the AboutToBeginPublishing event.</summary>
    public class AboutToBeginPublishingEventArgs : EventArgs
    {
        private DsdData m_dsddata;
        private PlotLogger m_plotlogger;
        private Boolean m_jobwillpublishinbackground;
        /// <summary>
        /// The begin-job pointer is stored, but no member here exposes it.
        /// </summary>
        private IntPtr m_pPublishBeginJobInfo;

        /// <summary>
        /// The parameterless form leaves DsdData and PlotLogger null, the flag false and the
        /// pointer zero.
        /// </summary>
        internal unsafe AboutToBeginPublishingEventArgs()
        {
            m_dsddata = null;
            m_plotlogger = null;
            m_jobwillpublishinbackground = false;
            m_pPublishBeginJobInfo = IntPtr.Zero;
        }

        internal AboutToBeginPublishingEventArgs(DsdData dsddata, IntPtr publishBeginJobInfo, PlotLogger plotlogger, Boolean jobwillpublishinbackground)
        {
            m_dsddata = dsddata;
            m_plotlogger = plotlogger;
            m_jobwillpublishinbackground = jobwillpublishinbackground;
            m_pPublishBeginJobInfo = publishBeginJobInfo;
        }

        /// <summary>
        /// Retrieves the current plot log file's information.
        /// </summary>
        public PlotLogger PlotLogger
        {
            get
            {
                // This is null when the args were built with the parameterless constructor.
                return m_plotlogger;
            }
        }

        /// <summary>
        /// Indicates that the entire job will now publish in background
        /// (either specified by the user in the DSD or initiated programmatically).
        /// </summary>
        public Boolean JobWillPublishInBackground
        {
            get
            {
                return m_jobwillpublishinbackground;
            }
        }

        /// <summary>
        /// Executed by a background reactor to read a private information 
		/// node that it previously wrote.
        /// </summary>
		/// <remarks>Not currently supported.</remarks>
        public System.Collections.IDictionaryEnumerator ReadPrivateSection(String sectionName)
        {
            // This always returns null, whatever section name is passed.
            return null;
        }

        /// <summary>
        /// Executed by a background reactor to write a private information 
		/// node into the DXD.
        /// </summary>
        /// <remarks>Not currently supported.</remarks>
        public void WritePrivateSection(String sectionName, System.Collections.IDictionaryEnumerator data)
        {
        }

        /// <summary>
        /// Gets a DsdData object.
        /// </summary>
        public DsdData DsdData
        {
            get
            {
                // This is null when the args were built with the parameterless constructor.
                return m_dsddata;
            }
        }
    }
}
