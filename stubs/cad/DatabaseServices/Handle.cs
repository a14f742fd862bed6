// Stand-in for the CAD's object handle: the number that names an object in its drawing.
namespace NordaRia.DatabaseServices
{
    public partial struct Handle
    {
        private readonly long m_value;

        public Handle(long value)
        {
            m_value = value;
        }

        public long Value
        {
            get { return m_value; }
        }

        // Hexadecimal, as handles are shown in the CAD.
        public override string ToString()
        {
            return m_value.ToString("X");
        }
    }
}
