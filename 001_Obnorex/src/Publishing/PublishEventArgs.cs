/*
 * Carries the DWF output details for a publish event: the password, the target file name, a
 * multi-sheet flag and a temporary file name. Values are fixed by the internal constructors and
 * exposed through getters only.
 */
using NordaRia.Runtime;
using System;
using System.Runtime.InteropServices;
using NordaRia.ApplicationServices;
namespace NordaRia.Publishing
{
    public class PublishEventArgs : EventArgs
    {
        private string m_dwfpassword;
        private string m_dwffilename;
        private bool m_ismultisheetdwf;
        private string m_temporarydwffilename;
        /// <summary>
        /// Explicitly sets null strings and a false multi-sheet flag, which are the same as the
        /// field defaults.
        /// </summary>
        internal PublishEventArgs()
        {

            m_dwfpassword = null;
            m_dwffilename = null;
            m_ismultisheetdwf = false;
            m_temporarydwffilename = null;
        }
        /// <summary>
        /// Stores all four arguments unchanged, with no null or empty checks on the strings.
        /// </summary>
        internal PublishEventArgs(string dwfpassword, string dwffilename, [MarshalAs(UnmanagedType.U1)] bool ismultisheetdwf, string temporarydwffilename)
        {
            m_dwfpassword = dwfpassword;
            m_dwffilename = dwffilename;
            m_ismultisheetdwf = ismultisheetdwf;
            m_temporarydwffilename = temporarydwffilename;
        }
        public bool IsMultiSheetDwf
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_ismultisheetdwf;
            }
        }
        /// <summary>
        /// Returns the password exactly as it was passed in, as an ordinary string.
        /// </summary>
        public string DwfPassword
        {
            get
            {
                return m_dwfpassword;
            }
        }
        public string TemporaryDwfFileName
        {
            get
            {
                return m_temporarydwffilename;
            }
        }
        public string DwfFileName
        {
            get
            {
                return m_dwffilename;
            }
        }
    }
}
