/*
 * Handler signature that receives the sender and a DocumentBeginCloseEventArgs before a document
 * closes.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentBeginCloseEventHandler(object sender, DocumentBeginCloseEventArgs e);
}
