/*
 * Handler signature taking the sender and a DocumentLockModeChangedEventArgs after a lock mode
 * change.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentLockModeChangedEventHandler(object sender, DocumentLockModeChangedEventArgs e);
}
