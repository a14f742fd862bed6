/*
 * Handler signature taking the sender and a DocumentDestroyedEventArgs payload.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);
}
