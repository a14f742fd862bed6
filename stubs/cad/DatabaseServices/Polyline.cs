// Stand-in for the CAD's lightweight polyline: 2D vertices with bulges and widths, in the XY plane at an elevation.
using System;
using System.Collections.Generic;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbPolyline")]
    public partial class Polyline : Curve
    {
        private partial struct Vertex
        {
            internal Point2d Point;
            internal double Bulge;
            internal double StartWidth;
            internal double EndWidth;
        }

        private List<Vertex> m_vertices = new List<Vertex>();
        private bool m_closed;
        private double m_elevation;

        public Polyline()
        {
        }

        public int NumberOfVertices
        {
            get { return m_vertices.Count; }
        }

        public bool Closed
        {
            get { return m_closed; }
            set { m_closed = value; }
        }

        // The width of every segment; an error when the widths differ.
        public double ConstantWidth
        {
            get
            {
                if (m_vertices.Count == 0)
                {
                    return 0.0;
                }
                double width = m_vertices[0].StartWidth;
                foreach (var v in m_vertices)
                {
                    if (v.StartWidth != width || v.EndWidth != width)
                    {
                        throw new Runtime.Exception(ErrorStatus.NotApplicable);
                    }
                }
                return width;
            }
            set
            {
                for (int i = 0; i < m_vertices.Count; i++)
                {
                    var v = m_vertices[i];
                    v.StartWidth = value;
                    v.EndWidth = value;
                    m_vertices[i] = v;
                }
            }
        }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            if (index < 0 || index > m_vertices.Count)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            }
            m_vertices.Insert(index, new Vertex { Point = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }

        public Point3d GetPoint3dAt(int index)
        {
            Point2d p = VertexAt(index).Point;
            return new Point3d(p.X, p.Y, m_elevation);
        }

        public override Point3d StartPoint
        {
            get { return GetPoint3dAt(0); }
        }

        public override Point3d EndPoint
        {
            get { return m_closed ? GetPoint3dAt(0) : GetPoint3dAt(m_vertices.Count - 1); }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                var builder = new ExtentsBuilder();
                if (m_vertices.Count > 0)
                {
                    builder.Add(GetPoint3dAt(0));
                }
                foreach (var segment in GetSegments())
                {
                    builder.Add(segment.GeometricExtents);
                }
                return builder.ToExtents();
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            double scale = CurveMath.PlaneScale(Vector3d.ZAxis, transform);
            bool mirror = transform.LinearDeterminant < 0.0;
            for (int i = 0; i < m_vertices.Count; i++)
            {
                var v = m_vertices[i];
                // The transformed Z of the first vertex becomes the elevation and only X and Y of
                // each point are kept, so a transform that tilts the plane flattens the polyline
                // parallel to XY. The CAD's own polyline changes its normal instead.
                Point3d p = GetPoint3dAt(i).TransformBy(transform);
                if (i == 0)
                {
                    m_elevation = p.Z;
                }
                v.Point = new Point2d(p.X, p.Y);
                v.StartWidth *= scale;
                v.EndWidth *= scale;
                if (mirror)
                {
                    v.Bulge = -v.Bulge;
                }
                m_vertices[i] = v;
            }
        }

        // Lines and counter-clockwise arcs (a clockwise bulge gives an arc from the segment's end to its start).
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var segment in GetSegments())
            {
                CopyPropertiesTo(segment);
                entitySet.Add(segment);
            }
        }

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            if (m_vertices.Count == 1)
            {
                return GetPoint3dAt(0);
            }
            Point3d best = givenPoint;
            double bestDistance = double.MaxValue;
            foreach (var segment in GetSegments())
            {
                // The extend argument is ignored and each segment is clamped to its ends, whereas
                // the CAD's own open polyline extends its end segments when extend is true.
                Point3d p = segment.GetClosestPointTo(givenPoint, false);
                double d = p.DistanceTo(givenPoint);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = p;
                }
            }
            return best;
        }

        internal override void OnCloned()
        {
            m_vertices = new List<Vertex>(m_vertices);
        }

        private int SegmentCount
        {
            get
            {
                if (m_vertices.Count < 2)
                {
                    return 0;
                }
                return m_closed ? m_vertices.Count : m_vertices.Count - 1;
            }
        }

        private IEnumerable<Curve> GetSegments()
        {
            int count = SegmentCount;
            for (int i = 0; i < count; i++)
            {
                yield return GetSegment(i);
            }
        }

        // The segment from vertex i to the next one, as a Line or an Arc.
        private Curve GetSegment(int i)
        {
            Point3d p1 = GetPoint3dAt(i);
            Point3d p2 = GetPoint3dAt((i + 1) % m_vertices.Count);
            double bulge = m_vertices[i].Bulge;
            if (bulge == 0.0 || p1.IsEqualTo(p2))
            {
                return new Line(p1, p2);
            }
            double theta = 4.0 * Math.Atan(bulge);
            Vector3d chord = p2 - p1;
            double c = chord.Length;
            double radius = Math.Abs(c / (2.0 * Math.Sin(theta / 2.0)));
            // The center lies left of the chord for a counter-clockwise bulge under a half turn.
            double offset = (c / 2.0) / Math.Tan(theta / 2.0);
            Vector3d left = new Vector3d(-chord.Y / c, chord.X / c, 0.0);
            Point3d center = p1 + chord / 2.0 + left * offset;
            double a1 = Math.Atan2(p1.Y - center.Y, p1.X - center.X);
            double a2 = Math.Atan2(p2.Y - center.Y, p2.X - center.X);
            return bulge > 0.0 ? new Arc(center, radius, a1, a2) : new Arc(center, radius, a2, a1);
        }

        private Vertex VertexAt(int index)
        {
            if (index < 0 || index >= m_vertices.Count)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            }
            return m_vertices[index];
        }
    }
}
