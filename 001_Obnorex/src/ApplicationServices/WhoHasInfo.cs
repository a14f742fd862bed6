/*
 * Value type reporting whether a file is locked and by whom: user, computer and open time. The
 * fields are internal so code in this assembly fills them, and callers only read through the
 * properties.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
namespace NordaRia.ApplicationServices
{
    public struct WhoHasInfo
    {
        internal bool m_isFileLocked;
        internal string m_userName;
        internal string m_computerName;
        /// <summary>
        /// Kept as a string exactly as supplied; nothing here parses it into a date.
        /// </summary>
        internal string m_openTime;
        public string OpenTime
        {
            get
            {
                return m_openTime;
            }
        }
        public string ComputerName
        {
            get
            {
                return m_computerName;
            }
        }
        public string UserName
        {
            get
            {
                return m_userName;
            }
        }
        public bool IsFileLocked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_isFileLocked;
            }
        }
    }
}
