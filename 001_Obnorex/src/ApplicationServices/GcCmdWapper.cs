/*
 * Internal delegate type with no parameters and no return value, the same shape as GcCmdHandler.
 */
namespace NordaRia.ApplicationServices
{
	internal delegate void GcCmdWapper();
}
