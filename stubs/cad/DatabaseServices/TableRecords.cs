// Stand-in for the CAD's layer, linetype, registered-application and view records.
using System;
using NordaRia.Colors;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbLayerTableRecord")]
    public sealed partial class LayerTableRecord : SymbolTableRecord
    {
        private bool m_isOff;
        private Color m_color = Color.FromColorIndex(ColorMethod.ByAci, 7);

        public LayerTableRecord()
        {
        }

        public bool IsOff
        {
            get { return m_isOff; }
            set { m_isOff = value; }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value ?? Color.FromColorIndex(ColorMethod.ByAci, 7); }
        }
    }

    [Wrapper("OdDbLinetypeTableRecord")]
    public sealed partial class LinetypeTableRecord : SymbolTableRecord
    {
        public LinetypeTableRecord()
        {
        }
    }

    [Wrapper("OdDbRegAppTableRecord")]
    public sealed partial class RegAppTableRecord : SymbolTableRecord
    {
        public RegAppTableRecord()
        {
        }
    }

    // A view handed out by the editor (Editor.GetCurrentView) wrapping the host's view pointer.
    [Wrapper("OdDbViewTableRecord")]
    public sealed partial class ViewTableRecord : SymbolTableRecord
    {
        internal ViewTableRecord(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
        {
        }
    }
}
