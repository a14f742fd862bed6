// Stand-in for the CAD's multi-line text, attached at its top left. Extents: lines of 0.7 x TextHeight per character,
// spaced 5/3 x TextHeight (the host has no fonts).
using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbMText")]
    public partial class MText : Entity
    {
        private Point3d m_location;
        private string m_contents = string.Empty;
        private double m_textHeight;
        private double m_rotation;

        public MText()
        {
        }

        public Point3d Location
        {
            get { return m_location; }
            set { m_location = value; }
        }

        public string Contents
        {
            get { return m_contents; }
            set { m_contents = value ?? string.Empty; }
        }

        public double TextHeight
        {
            get { return m_textHeight; }
            set { m_textHeight = value; }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                string[] lines = m_contents.Replace("\\P", "\n").Split('\n');
                int longest = 0;
                foreach (var line in lines)
                {
                    longest = Math.Max(longest, line.Length);
                }
                double h = m_textHeight + (lines.Length - 1) * m_textHeight * 5.0 / 3.0;
                return DBText.TextBox(m_location, m_rotation, 0.0, -h, longest * 0.7 * m_textHeight, h);
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            var direction = new Vector3d(Math.Cos(m_rotation), Math.Sin(m_rotation), 0.0).TransformBy(transform);
            m_location = m_location.TransformBy(transform);
            m_rotation = CurveMath.NormalizeAngle(Math.Atan2(direction.Y, direction.X));
            m_textHeight *= direction.Length;
        }
    }
}
