/*
 * Handler signature for command events, taking the sender and a CommandEventArgs payload.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void CommandEventHandler(object sender, CommandEventArgs e);
}
