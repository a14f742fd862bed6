// Stand-in for the CAD's typed value: a DXF group code (or LISP type code) with its value.
namespace NordaRia.DatabaseServices
{
    public partial struct TypedValue
    {
        private readonly short m_typeCode;
        private readonly object m_value;

        public TypedValue(int typeCode, object value)
        {
            m_typeCode = (short)typeCode;
            m_value = value;
        }

        public short TypeCode
        {
            get { return m_typeCode; }
        }

        public object Value
        {
            get { return m_value; }
        }

        public override bool Equals(object obj)
        {
            return obj is TypedValue && ((TypedValue)obj).m_typeCode == m_typeCode && Equals(((TypedValue)obj).m_value, m_value);
        }

        public override int GetHashCode()
        {
            return m_typeCode ^ (m_value == null ? 0 : m_value.GetHashCode());
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", m_typeCode, m_value);
        }
    }
}
