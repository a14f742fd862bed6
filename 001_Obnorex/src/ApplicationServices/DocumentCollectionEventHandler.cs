/*
 * Handler signature for document collection events, taking the sender and a
 * DocumentCollectionEventArgs.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);
}
