using System;
using System.Collections;
using NordaRia.PlottingServices;

namespace NordaRia.Publishing
{
    /// <summary>Contains data specific to the AboutToBeginBackgroundPublishing event.</summary>
    public class AboutToBeginBackgroundPublishingEventArgs : EventArgs
    {
        private DsdData m_dsddata;
        private Boolean m_jobwillpublishinbackground;
        /// <summary>
        /// The job-info pointer is stored, but no member here exposes it.
        /// </summary>
        private IntPtr m_pPublishBeforeJobInfo;

        /// <summary>
        /// The parameterless form leaves DsdData null, the flag false and the job-info pointer
        /// zero.
        /// </summary>
        internal unsafe AboutToBeginBackgroundPublishingEventArgs()
        {
            m_dsddata = null;
            m_jobwillpublishinbackground = false;
            m_pPublishBeforeJobInfo = IntPtr.Zero;
        }

        internal AboutToBeginBackgroundPublishingEventArgs(DsdData dsddata, IntPtr publishBeforeJobInfo, Boolean jobwillpublishinbackground)
        {
            m_dsddata = dsddata;
            m_jobwillpublishinbackground = jobwillpublishinbackground;
            m_pPublishBeforeJobInfo = publishBeforeJobInfo;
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
        public IDictionaryEnumerator ReadPrivateSection(String sectionName)
        {
            // This always returns null, whatever section name is passed.
            return null;
        }

        /// <summary>
        /// Executed by a background reactor to write a private information 
		/// node into the DXD.
        /// </summary>
        /// <remarks>Not currently supported.</remarks>
        public void WritePrivateSection(String sectionName, IDictionaryEnumerator data)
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
