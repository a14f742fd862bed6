/*
 * Handler signature taking the sender and an UnknownCommandEventArgs payload.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void UnknownCommandEventHandler(object sender, UnknownCommandEventArgs e);
}
