namespace NordaRia.Publishing
{
    /// <summary>
    /// This class implements an eTransmit Resource.
    /// </summary>
    public sealed class EPlotResource
    {
        private string m_role;
        private string m_mime;
        private string m_path;

        /// <summary>
        /// Initializes a new instance of the EPlotResource class.
        /// </summary>
        public EPlotResource()
        {
            m_role = null;
            m_mime = null;
            m_path = null;
        }

        /// <summary>
        /// Initializes a new instance of the EPlotResource class.
        /// </summary>
        public EPlotResource(string role, string mime, string path)
        {
            m_role = role;
            m_mime = mime;
            m_path = path;
        }

        /// <summary>
        /// Gets or Sets path.
        /// </summary>
        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        /// <summary>
        /// Gets or Sets mime.
        /// </summary>
        public string Mime
        {
            get { return m_mime; }
            set { m_mime = value; }
        }

        /// <summary>
        /// Gets or Sets role.
        /// </summary>
        public string Role
        {
            get { return m_role; }
            set { m_role = value; }
        }
    }
}
