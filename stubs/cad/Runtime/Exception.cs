// Stand-in for the CAD's exception for an ErrorStatus.
namespace NordaRia.Runtime
{
    public partial class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base("e" + errorStatus)
        {
        }

        public Exception(ErrorStatus errorStatus, string message) : base(message)
        {
        }
    }
}
