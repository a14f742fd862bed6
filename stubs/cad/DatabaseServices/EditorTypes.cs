// Stand-in for drawing-database types the editor layer only passes around (sub-entity paths, custom object snaps, dynamic dimensions).
using System;

namespace NordaRia.DatabaseServices
{
    public enum SubentityType
    {
        Null = 0,
        Face = 1,
        Edge = 2,
        Vertex = 3,
    }

    public partial struct SubentityId
    {
        /// <summary>
        /// Type and index are kept but not exposed, unlike the CAD's struct, which exposes both.
        /// </summary>
        private readonly SubentityType m_type;
        private readonly IntPtr m_index;

        public SubentityId(SubentityType type, IntPtr index)
        {
            m_type = type;
            m_index = index;
        }
    }

    // The path of containers (outermost first) down to a sub-entity.
    public partial struct FullSubentityPath
    {
        private readonly ObjectId[] m_objectIds;
        private readonly SubentityId m_subentId;

        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId)
        {
            m_objectIds = objectIds;
            m_subentId = subentId;
        }
    }

    public partial class CustomObjectSnapMode
    {
    }

    public partial class DynamicDimensionDataCollection
    {
    }
}
