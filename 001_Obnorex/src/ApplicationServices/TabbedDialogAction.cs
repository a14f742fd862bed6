/*
 * Parameterless action delegate with no result, used for tabbed dialog work.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void TabbedDialogAction();
}
