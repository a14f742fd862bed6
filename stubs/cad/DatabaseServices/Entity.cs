// Stand-in for the CAD's drawing entity: common properties (layer, colour, linetype, lineweight, visibility) and geometry operations.
using NordaRia.Colors;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    public abstract partial class Entity : DBObject
    {
        // Null until set: the entity then takes the current layer of the drawing it is added to.
        private string m_layer;
        private Color m_color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        private string m_linetype = "ByLayer";
        private LineWeight m_lineWeight = LineWeight.ByLayer;
        private bool m_visible = true;

        protected Entity()
        {
        }

        public string Layer
        {
            get { return m_layer ?? "0"; }
            set { m_layer = value; }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value ?? Color.FromColorIndex(ColorMethod.ByLayer, 256); }
        }

        public int ColorIndex
        {
            get { return m_color.ColorIndex; }
            set { m_color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); }
        }

        public string Linetype
        {
            get { return m_linetype; }
            set { m_linetype = value; }
        }

        public LineWeight LineWeight
        {
            get { return m_lineWeight; }
            set { m_lineWeight = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public virtual Extents3d GeometricExtents
        {
            get { throw new Runtime.Exception(ErrorStatus.InvalidExtents); }
        }

        public virtual void TransformBy(Matrix3d transform)
        {
            throw new Runtime.Exception(ErrorStatus.NotApplicable);
        }

        public virtual void Explode(DBObjectCollection entitySet)
        {
            throw new Runtime.Exception(ErrorStatus.NotApplicable);
        }

        // Properties an entity takes from the drawing when it is added to it.
        internal void SetDatabaseDefaults(Database database)
        {
            if (m_layer == null)
            {
                var layer = database.Clayer.GetObjectInternal() as LayerTableRecord;
                m_layer = layer != null ? layer.Name : "0";
            }
        }

        // Gives another entity (a piece of this one) the properties of this one.
        internal void CopyPropertiesTo(Entity other)
        {
            other.m_layer = m_layer;
            other.m_color = m_color;
            other.m_linetype = m_linetype;
            other.m_lineWeight = m_lineWeight;
            other.m_visible = m_visible;
        }
    }
}
