// Stand-in for the CAD's block definition (also model and paper space): an ordered list of entities.
using System;
using System.Collections;
using System.Collections.Generic;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbBlockTableRecord")]
    public sealed partial class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        private readonly List<ObjectId> m_entities = new List<ObjectId>();
        private Point3d m_origin;

        public BlockTableRecord()
        {
        }

        public Point3d Origin
        {
            get { return m_origin; }
            set { m_origin = value; }
        }

        public bool HasAttributeDefinitions
        {
            get
            {
                foreach (var entity in GetEntities())
                {
                    if (entity is AttributeDefinition)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public ObjectId AppendEntity(Entity entity)
        {
            if (Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            if (entity == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            return Database.AddObject(entity, ObjectId, m_entities);
        }

        // Ids of the entities that are not erased.
        public IEnumerator<ObjectId> GetEnumerator()
        {
            foreach (var id in m_entities.ToArray())
            {
                if (!id.IsErased)
                {
                    yield return id;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // The entities that are not erased.
        internal IEnumerable<Entity> GetEntities()
        {
            foreach (var id in m_entities.ToArray())
            {
                var entity = id.GetObjectInternal() as Entity;
                if (entity != null && !entity.IsErased)
                {
                    yield return entity;
                }
            }
        }
    }
}
