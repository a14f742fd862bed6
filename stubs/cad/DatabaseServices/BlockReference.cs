// Stand-in for the CAD's block reference (insert) with its attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbBlockReference")]
    public partial class BlockReference : Entity
    {
        private Point3d m_position;
        private ObjectId m_blockTableRecord;
        private double m_rotation;
        private Scale3d m_scaleFactors = new Scale3d(1.0);
        private AttributeCollection m_attributes;

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            m_position = position;
            m_blockTableRecord = blockTableRecord;
            m_attributes = new AttributeCollection(this);
        }

        public Point3d Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public ObjectId BlockTableRecord
        {
            get { return m_blockTableRecord; }
            set { m_blockTableRecord = value; }
        }

        public string Name
        {
            get
            {
                var record = m_blockTableRecord.GetObjectInternal() as BlockTableRecord;
                return record == null ? string.Empty : record.Name;
            }
        }

        public double Rotation
        {
            get { return m_rotation; }
            set { m_rotation = CurveMath.NormalizeAngle(value); }
        }

        public AttributeCollection AttributeCollection
        {
            get { return m_attributes; }
        }

        // From block definition coordinates to world: scale, rotate about Z, then move the block origin to Position.
        internal Matrix3d BlockTransform
        {
            get
            {
                // The stub keeps no normal, so the block's axes always lie in the world XY plane
                // with Z as up. The CAD's block references carry a Normal that sets the plane of
                // the rotation.
                double c = Math.Cos(m_rotation), s = Math.Sin(m_rotation);
                var xAxis = new Vector3d(c, s, 0.0) * m_scaleFactors.X;
                var yAxis = new Vector3d(-s, c, 0.0) * m_scaleFactors.Y;
                var zAxis = Vector3d.ZAxis * m_scaleFactors.Z;
                Point3d origin = BlockOrigin;
                Point3d translation = m_position - (xAxis * origin.X + yAxis * origin.Y + zAxis * origin.Z);
                return Matrix3d.FromAxes(xAxis, yAxis, zAxis, translation);
            }
        }

        // The definition's entities placed by the block transform, and the attributes.
        public override Extents3d GeometricExtents
        {
            get
            {
                var builder = new ExtentsBuilder();
                Matrix3d transform = BlockTransform;
                var record = m_blockTableRecord.GetObjectInternal() as BlockTableRecord;
                if (record != null)
                {
                    foreach (var entity in record.GetEntities())
                    {
                        var definition = entity as AttributeDefinition;
                        if (definition != null && !definition.Constant)
                        {
                            continue;
                        }
                        var placed = (Entity)entity.CloneDetached();
                        placed.TransformBy(transform);
                        builder.Add(placed.GeometricExtents);
                    }
                }
                foreach (var attribute in m_attributes.GetAttributes())
                {
                    builder.Add(attribute.GeometricExtents);
                }
                return builder.ToExtents();
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Matrix3d placed = transform * BlockTransform;
            var xAxis = Vector3d.XAxis.TransformBy(placed);
            var yAxis = Vector3d.YAxis.TransformBy(placed);
            var zAxis = Vector3d.ZAxis.TransformBy(placed);
            double sign = placed.LinearDeterminant < 0.0 ? -1.0 : 1.0;
            // With no normal kept, a transform that tilts the block out of the XY plane is reduced
            // to the XY angle of the new X axis plus the axis lengths. The CAD instead takes the
            // new plane into the reference's Normal.
            m_rotation = CurveMath.NormalizeAngle(Math.Atan2(xAxis.Y, xAxis.X));
            m_scaleFactors = new Scale3d(xAxis.Length, sign * yAxis.Length, zAxis.Length);
            m_position = m_position.TransformBy(transform);
            foreach (var attribute in m_attributes.GetAttributes())
            {
                attribute.TransformBy(transform);
            }
        }

        // Copies of the definition's entities placed by the block transform.
        public override void Explode(DBObjectCollection entitySet)
        {
            var record = m_blockTableRecord.GetObjectInternal() as BlockTableRecord;
            if (record == null)
            {
                throw new Runtime.Exception(ErrorStatus.NullObjectId);
            }
            Matrix3d transform = BlockTransform;
            foreach (var entity in record.GetEntities())
            {
                var piece = (Entity)entity.CloneDetached();
                piece.TransformBy(transform);
                entitySet.Add(piece);
            }
        }

        internal override void OnCloned()
        {
            m_attributes = new AttributeCollection(this);
        }

        private Point3d BlockOrigin
        {
            get
            {
                var record = m_blockTableRecord.GetObjectInternal() as BlockTableRecord;
                return record == null ? Point3d.Origin : record.Origin;
            }
        }
    }

    // The attributes of a block reference.
    public sealed partial class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference m_owner;
        private readonly List<ObjectId> m_ids = new List<ObjectId>();

        internal AttributeCollection(BlockReference owner)
        {
            m_owner = owner;
        }

        // Adds the attribute to the drawing of the block reference, which must already be in one.
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            if (m_owner.Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            if (attribute == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            return m_owner.Database.AddObject(attribute, m_owner.ObjectId, m_ids);
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            foreach (var id in m_ids.ToArray())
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

        internal IEnumerable<AttributeReference> GetAttributes()
        {
            foreach (var id in this)
            {
                var attribute = id.GetObjectInternal() as AttributeReference;
                if (attribute != null)
                {
                    yield return attribute;
                }
            }
        }
    }
}
