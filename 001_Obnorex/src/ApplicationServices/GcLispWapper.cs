/*
 * Internal parameterless delegate that returns an int.
 */
namespace NordaRia.ApplicationServices
{
	internal delegate int GcLispWapper();
}
