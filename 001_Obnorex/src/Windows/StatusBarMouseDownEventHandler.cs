/*
 * Handler signature taking the sender and a StatusBarMouseDownEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void StatusBarMouseDownEventHandler(object sender, StatusBarMouseDownEventArgs e);
}
