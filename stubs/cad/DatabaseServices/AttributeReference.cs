// Stand-in for the CAD's attribute of a block reference: a text with a tag.
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbAttribute")]
    public partial class AttributeReference : DBText
    {
        private string m_tag = string.Empty;

        public AttributeReference()
        {
        }

        public string Tag
        {
            get { return m_tag; }
            set { m_tag = value ?? string.Empty; }
        }

        // Takes tag, text, properties and placement of the definition, placed by the block reference's transform.
        public void SetAttributeFromBlock(AttributeDefinition attributeDefinition, Matrix3d blockTransform)
        {
            Tag = attributeDefinition.Tag;
            TextString = attributeDefinition.TextString;
            Position = attributeDefinition.Position;
            AlignmentPoint = attributeDefinition.AlignmentPoint;
            Height = attributeDefinition.Height;
            Rotation = attributeDefinition.Rotation;
            WidthFactor = attributeDefinition.WidthFactor;
            HorizontalMode = attributeDefinition.HorizontalMode;
            VerticalMode = attributeDefinition.VerticalMode;
            attributeDefinition.CopyPropertiesTo(this);
            TransformBy(blockTransform);
        }
    }
}
