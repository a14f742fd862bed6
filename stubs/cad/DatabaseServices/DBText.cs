// Stand-in for the CAD's single-line text. Its extents are a box Height high and 0.7 x Height per character
// wide (the host has no fonts), placed by the alignment.
using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbText")]
    public partial class DBText : Entity
    {
        private Point3d m_position;
        private Point3d m_alignmentPoint;
        private string m_textString = string.Empty;
        private double m_height;
        private double m_rotation;
        private double m_widthFactor = 1.0;
        private TextHorizontalMode m_horizontalMode = TextHorizontalMode.TextLeft;
        private TextVerticalMode m_verticalMode = TextVerticalMode.TextBase;

        public DBText()
        {
        }

        public Point3d Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public Point3d AlignmentPoint
        {
            get { return m_alignmentPoint; }
            set { m_alignmentPoint = value; }
        }

        public string TextString
        {
            get { return m_textString; }
            set { m_textString = value ?? string.Empty; }
        }

        public double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public double Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        public double WidthFactor
        {
            get { return m_widthFactor; }
            set { m_widthFactor = value; }
        }

        public TextHorizontalMode HorizontalMode
        {
            get { return m_horizontalMode; }
            set { m_horizontalMode = value; }
        }

        public TextVerticalMode VerticalMode
        {
            get { return m_verticalMode; }
            set { m_verticalMode = value; }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                double h = m_height;
                double w = m_textString.Length * 0.7 * h * m_widthFactor;
                Point3d origin = m_alignmentPoint;
                double x0 = 0.0, y0 = 0.0;
                bool leftBase = m_horizontalMode == TextHorizontalMode.TextLeft && m_verticalMode == TextVerticalMode.TextBase;
                if (leftBase || m_horizontalMode == TextHorizontalMode.TextAlign || m_horizontalMode == TextHorizontalMode.TextFit)
                {
                    origin = m_position;
                    if (!leftBase)
                    {
                        // Aligned and fitted text runs from Position to AlignmentPoint.
                        w = (m_alignmentPoint - m_position).Length;
                    }
                }
                else
                {
                    if (m_horizontalMode == TextHorizontalMode.TextCenter || m_horizontalMode == TextHorizontalMode.TextMid)
                    {
                        x0 = -w / 2.0;
                    }
                    else if (m_horizontalMode == TextHorizontalMode.TextRight)
                    {
                        x0 = -w;
                    }
                    if (m_verticalMode == TextVerticalMode.TextVerticalMid || m_horizontalMode == TextHorizontalMode.TextMid)
                    {
                        y0 = -h / 2.0;
                    }
                    else if (m_verticalMode == TextVerticalMode.TextTop)
                    {
                        y0 = -h;
                    }
                }
                return TextBox(origin, m_rotation, x0, y0, w, h);
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            // The stub keeps no Normal or Oblique, so the text always lies in the world XY plane,
            // and a transform that tilts it keeps only the XY angle of its direction. The CAD's
            // text has both properties and takes a new plane into its Normal.
            var direction = new Vector3d(Math.Cos(m_rotation), Math.Sin(m_rotation), 0.0).TransformBy(transform);
            var up = new Vector3d(-Math.Sin(m_rotation), Math.Cos(m_rotation), 0.0).TransformBy(transform);
            m_position = m_position.TransformBy(transform);
            m_alignmentPoint = m_alignmentPoint.TransformBy(transform);
            m_rotation = CurveMath.NormalizeAngle(Math.Atan2(direction.Y, direction.X));
            if (up.Length > 0.0)
            {
                m_widthFactor *= direction.Length / up.Length;
            }
            m_height *= up.Length;
        }

        // Extents of a box w x h at (x0, y0) in the text's own axes, rotated about origin.
        internal static Extents3d TextBox(Point3d origin, double rotation, double x0, double y0, double w, double h)
        {
            var xAxis = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0.0);
            var yAxis = new Vector3d(-Math.Sin(rotation), Math.Cos(rotation), 0.0);
            var builder = new ExtentsBuilder();
            builder.Add(origin + xAxis * x0 + yAxis * y0);
            builder.Add(origin + xAxis * (x0 + w) + yAxis * y0);
            builder.Add(origin + xAxis * x0 + yAxis * (y0 + h));
            builder.Add(origin + xAxis * (x0 + w) + yAxis * (y0 + h));
            return builder.ToExtents();
        }
    }
}
