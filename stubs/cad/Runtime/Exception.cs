// Stand-in for the CAD's exception carrying an ErrorStatus.
namespace NordaRia.Runtime
{
    public partial class Exception : System.Exception
    {
        private readonly ErrorStatus m_errorStatus;

        public Exception(ErrorStatus errorStatus) : base("e" + errorStatus)
        {
            m_errorStatus = errorStatus;
        }

        public Exception(ErrorStatus errorStatus, string message) : base(message)
        {
            m_errorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus
        {
            get { return m_errorStatus; }
        }
    }
}
