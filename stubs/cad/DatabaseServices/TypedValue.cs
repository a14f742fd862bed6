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
    }
}
