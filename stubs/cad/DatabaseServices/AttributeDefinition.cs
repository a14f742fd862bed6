// Stand-in for the CAD's attribute definition of a block: a text with a tag.
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbAttributeDefinition")]
    public partial class AttributeDefinition : DBText
    {
        private string m_tag = string.Empty;
        private bool m_constant;

        public string Tag
        {
            get { return m_tag; }
            set { m_tag = value ?? string.Empty; }
        }

        public bool Constant
        {
            get { return m_constant; }
            set { m_constant = value; }
        }
    }
}
