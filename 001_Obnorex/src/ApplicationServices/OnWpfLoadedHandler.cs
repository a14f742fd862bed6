/*
 * Parameterless notification delegate taking no arguments and returning nothing.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void OnWpfLoadedHandler();
}
