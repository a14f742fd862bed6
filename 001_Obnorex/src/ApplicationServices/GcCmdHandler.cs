/*
 * Internal delegate type that takes no arguments and returns nothing.
 */
namespace NordaRia.ApplicationServices
{
	internal delegate void GcCmdHandler();
}
