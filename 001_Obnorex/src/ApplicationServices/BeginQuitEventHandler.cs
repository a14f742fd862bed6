/*
 * Handler signature for the begin-quit event, taking the sender and a BeginQuitEventArgs.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void BeginQuitEventHandler(object sender, BeginQuitEventArgs e);
}
