// Stand-in for the CAD's geometry tolerance: the distances below which points or vectors count as equal.
namespace NordaRia.Geometry
{
    public partial struct Tolerance
    {
        private static readonly Tolerance s_global = new Tolerance(1e-10, 1e-10);

        private readonly double m_equalVector;
        private readonly double m_equalPoint;

        public Tolerance(double equalVector, double equalPoint)
        {
            m_equalVector = equalVector;
            m_equalPoint = equalPoint;
        }

        public static Tolerance Global
        {
            get { return s_global; }
        }

        public double EqualPoint
        {
            get { return m_equalPoint; }
        }

        public double EqualVector
        {
            get { return m_equalVector; }
        }
    }
}
