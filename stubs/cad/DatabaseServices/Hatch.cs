// Stand-in for the CAD's hatch: a pattern name and boundary loops (copies of the boundary objects' geometry, plus
// the ids of those objects while the hatch is associative). The host draws nothing, so no pattern lines are made.
using System.Collections.Generic;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbHatch")]
    public partial class Hatch : Entity
    {
        private sealed partial class Loop
        {
            internal HatchLoopTypes Type;
            internal List<ObjectId> Ids = new List<ObjectId>();
            internal List<Entity> Geometry = new List<Entity>();
        }

        private string m_patternName = string.Empty;
        private HatchPatternType m_patternType = HatchPatternType.PreDefined;
        private bool m_associative;
        private List<Loop> m_loops = new List<Loop>();

        public Hatch()
        {
        }

        public string PatternName
        {
            get { return m_patternName; }
        }

        public bool Associative
        {
            get { return m_associative; }
            set { m_associative = value; }
        }

        public void SetHatchPattern(HatchPatternType patternType, string patternName)
        {
            m_patternType = patternType;
            m_patternName = patternName ?? string.Empty;
        }

        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
        {
            if (dbObjIds == null || dbObjIds.Count == 0)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            var loop = new Loop { Type = loopType };
            foreach (var id in dbObjIds)
            {
                var entity = id.GetObjectInternal() as Entity;
                if (entity == null)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                loop.Ids.Add(id);
                loop.Geometry.Add((Entity)entity.CloneDetached());
            }
            m_loops.Add(loop);
        }

        // Pattern lines are not generated in the stand-in: the loops are all the hatch is made of.
        public void EvaluateHatch(bool underEstimateNumLines)
        {
            if (m_loops.Count == 0)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                var builder = new ExtentsBuilder();
                foreach (var loop in m_loops)
                {
                    foreach (var entity in loop.Geometry)
                    {
                        builder.Add(entity.GeometricExtents);
                    }
                }
                return builder.ToExtents();
            }
        }

        /// <summary>
        /// Only the loop copies are moved, and the pattern name, type and boundary ids stay as they
        /// are, whereas the CAD's own hatch also rotates and scales its pattern with the transform.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
            foreach (var loop in m_loops)
            {
                foreach (var entity in loop.Geometry)
                {
                    entity.TransformBy(transform);
                }
            }
        }

        internal override void OnCloned()
        {
            var loops = new List<Loop>();
            foreach (var loop in m_loops)
            {
                var copy = new Loop { Type = loop.Type, Ids = new List<ObjectId>(loop.Ids) };
                foreach (var entity in loop.Geometry)
                {
                    copy.Geometry.Add((Entity)entity.CloneDetached());
                }
                loops.Add(copy);
            }
            m_loops = loops;
        }
    }
}
