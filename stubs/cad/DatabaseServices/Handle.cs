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

        public static bool operator ==(Handle a, Handle b)
        {
            return a.m_value == b.m_value;
        }

        public static bool operator !=(Handle a, Handle b)
        {
            return a.m_value != b.m_value;
        }

        public override bool Equals(object obj)
        {
            return obj is Handle && ((Handle)obj).m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        // Hexadecimal, as handles are shown in the CAD.
        public override string ToString()
        {
            return m_value.ToString("X");
        }
    }
}
