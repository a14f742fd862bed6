// Stand-in for the CAD's runtime class base (RXObject) and its class descriptor (RXClass).
using System;
using System.Collections.Generic;

namespace NordaRia.Runtime
{
    public partial class RXObject : DisposableWrapper
    {
        protected RXObject()
        {
        }

        protected internal RXObject(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
        {
        }

        public static RXClass GetClass(Type type)
        {
            return RXClass.Get(type);
        }

        // The wrapper that already wraps this pointer, or null: the stand-in has no native class
        // information from which to build a new wrapper of the right type.
        public static RXObject Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
            {
                return null;
            }
            return Lookup(unmanagedPointer) as RXObject;
        }
    }

    public sealed partial class RXClass
    {
        private static readonly Dictionary<Type, RXClass> s_classes = new Dictionary<Type, RXClass>();

        // DXF names of the drawing-database classes of the stand-in.
        private static readonly Dictionary<string, string> s_dxfNames = new Dictionary<string, string>
        {
            { "Line", "LINE" }, { "Arc", "ARC" }, { "Circle", "CIRCLE" }, { "Polyline", "LWPOLYLINE" },
            { "Solid", "SOLID" }, { "DBText", "TEXT" }, { "Hatch", "HATCH" },
            { "Region", "REGION" }, { "BlockReference", "INSERT" }, { "AttributeDefinition", "ATTDEF" },
            { "AttributeReference", "ATTRIB" }, { "BlockTableRecord", "BLOCK_RECORD" }, { "LayerTableRecord", "LAYER" },
            { "LinetypeTableRecord", "LTYPE" }, { "RegAppTableRecord", "APPID" }, { "ViewTableRecord", "VIEW" },
            { "BlockTable", "TABLE" }, { "LayerTable", "TABLE" }, { "LinetypeTable", "TABLE" }, { "RegAppTable", "TABLE" },
        };

        private readonly Type m_type;
        private readonly string m_dxfName;

        private RXClass(Type type)
        {
            m_type = type;
            string dxf;
            m_dxfName = type.Namespace == "NordaRia.DatabaseServices" && s_dxfNames.TryGetValue(type.Name, out dxf) ? dxf : string.Empty;
        }

        internal static RXClass Get(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            lock (s_classes)
            {
                RXClass cls;
                if (!s_classes.TryGetValue(type, out cls))
                {
                    cls = new RXClass(type);
                    s_classes.Add(type, cls);
                }
                return cls;
            }
        }

        public string DxfName
        {
            get { return m_dxfName; }
        }

        public bool IsDerivedFrom(RXClass other)
        {
            // Derivation is judged here by whether one managed type can be assigned to the other,
            // so any .NET base class or interface counts; the CAD's RXClass follows its registered
            // runtime class tree instead.
            return other != null && other.m_type.IsAssignableFrom(m_type);
        }
    }
}
