namespace NordaRia.Publishing
{
    /// <summary>
    /// Represents an attribute for a publishing XML file.
    /// </summary>
	/// <remarks>
	/// Allows you to write an attribute into the XML; 
	/// typically this is at the file level of the XML meaning 
	/// the attribute is not reader specific and will apply to all XML readers.
	/// </remarks>
    public sealed class EPlotAttribute
    {
        private string m_ns;
        private string m_nsUrl;
        private string m_name;
        private string m_value;

        /// <summary>
        /// Used by the parameterless constructor. It resets all four strings, so an attribute built
        /// that way has a null namespace, URL, name and value until they are set.
        /// </summary>
        private void setNull()
        {
            m_ns = null;
            m_nsUrl = null;
            m_name = null;
            m_value = null;
        }

        /// <summary>
        /// Initializes a new instance of the EPlotAttribute class.
        /// </summary>
        public EPlotAttribute()
        {
            this.setNull();
        }

        /// <summary>
        /// Initializes a new instance of the EPlotAttribute class.
        /// </summary>
        public EPlotAttribute(string ns, string nsUrl, string name, string value)
        {
            m_ns = ns;
            m_nsUrl = nsUrl;
            m_name = name;
            m_value = value;
        }

        /// <summary>
        /// Gets or Sets value.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Gets or Sets name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or Sets nsURL.
        /// </summary>
        public string NsUrl
        {
            get { return m_nsUrl; }
            set { m_nsUrl = value; }
        }

        /// <summary>
        /// Gets or Sets ns.
        /// </summary>
        public string Ns
        {
            get { return m_ns; }
            set { m_ns = value; }
        }
    }
}
