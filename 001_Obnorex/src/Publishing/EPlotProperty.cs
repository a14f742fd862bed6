using NordaRia.Runtime;

namespace NordaRia.Publishing
{
    /// <summary>
    /// Represents an eTransmit Property.
    /// </summary>
    public sealed class EPlotProperty
    {
        private string m_name;
        private string m_value;
        private string m_type;
        private string m_units;
        private string m_category;
        private EPlotAttributeCollection m_attributes;

        /// <summary>
        /// Initializes a new instance of the EPlotProperty class.
        /// </summary>
        public EPlotProperty()
        {
            m_name = null;
            m_value = null;
            m_type = null;
            m_units = null;
            m_category = null;
            m_attributes = new EPlotAttributeCollection();
        }

        /// <summary>
        /// Initializes a new instance of the EPlotProperty class.
        /// </summary>
        public EPlotProperty(string name, string val)
        {
            m_name = name;
            m_value = val;
            m_type = null;
            m_units = null;
            m_category = null;
            m_attributes = new EPlotAttributeCollection();
        }

        /// <summary>
        /// Gets the EPlotAttributeCollection attached to this Property.
        /// </summary>
        public EPlotAttributeCollection Attributes
        {
            get
            {
                return m_attributes;
            }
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
            set { m_name = value; }
            get { return m_name; }
        }

        /// <summary>
        /// Gets or Sets category.
        /// </summary>
        public string Category
        {
            set { m_category = value; }
            get { return m_category; }
        }

        /// <summary>
        /// Gets or Sets units.
        /// </summary>
        public string Units
        {
            set { m_units = value; }
            get { return m_units; }
        }

        /// <summary>
        /// Gets or Sets type.
        /// </summary>
        public string Type
        {
            set { m_type = value; }
            get { return m_type; }
        }
    }
}
