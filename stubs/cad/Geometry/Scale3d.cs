// Stand-in for the CAD's 3D scale factors (block references).
namespace NordaRia.Geometry
{
    public partial struct Scale3d
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Scale3d(double factor) : this(factor, factor, factor)
        {
        }

        public Scale3d(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public double X
        {
            get { return m_x; }
        }

        public double Y
        {
            get { return m_y; }
        }

        public double Z
        {
            get { return m_z; }
        }
    }
}
