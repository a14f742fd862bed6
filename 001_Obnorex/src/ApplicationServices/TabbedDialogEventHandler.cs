/*
 * Handler signature taking the sender and a TabbedDialogEventArgs payload.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void TabbedDialogEventHandler(object sender, TabbedDialogEventArgs e);
}
