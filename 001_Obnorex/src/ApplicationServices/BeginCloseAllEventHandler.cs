/*
 * Handler signature for the begin-close-all event, taking the sender and a BeginCloseAllEventArgs.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void BeginCloseAllEventHandler(object sender, BeginCloseAllEventArgs e);
}
