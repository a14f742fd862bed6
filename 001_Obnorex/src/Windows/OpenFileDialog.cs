/*
 * Holds the options for a file-open prompt (title, default name, extension, dialog name and flags)
 * and the array of chosen files. Filename gives the first chosen file or null, and GetFilenames
 * gives the whole array.
 */
namespace NordaRia.Windows
{
    public sealed class OpenFileDialog
    {
        /// <summary>
        /// Each value is a distinct power of two, so the flags combine with |. For example,
        /// AllowMultiple | NoUrls is 4096 + 128 = 4224.
        /// </summary>
        public enum OpenFileDialogFlags
        {
            AllowAnyExtension = 4,
            DefaultIsFolder = 16,
            AllowMultiple = 4096,
            SearchPathW = 8,
            NoShellExtensions = 1024,
            NoFtpSites = 512,
            ForceDefaultFolder = 256,
            NoUrls = 128,
            DoNotTransferRemoteFiles = 64,
            AllowFoldersOnly = 2048
        }
        /// <summary>
        /// Starts null. GetFilenames returns it as is, so callers must handle a null array.
        /// </summary>
        private string[] m_files = null;
        private string m_title;
        private string m_defaultName;
        private string m_ext;
        private string m_dialogName;
        private OpenFileDialog.OpenFileDialogFlags m_flags;
        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialog.OpenFileDialogFlags flags)
        {
            m_title = title;
            m_defaultName = defaultName;
            m_ext = extension;
            m_dialogName = dialogName;
            m_flags = flags;
        }
        public string[] GetFilenames()
        {
            return m_files;
        }
        public string Filename
        {
            get
            {
                // Guards against both a null array and an empty array. With the files "a" and "b",
                // the result is "a".
                if (m_files != null && m_files.Length > 0)
                {
                    return m_files[0];
                }
                return null;
            }
        }
    }
}
