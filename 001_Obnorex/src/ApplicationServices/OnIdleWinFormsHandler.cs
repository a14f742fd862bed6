/*
 * Parameterless notification delegate with no result, used for idle callbacks.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void OnIdleWinFormsHandler();
}
