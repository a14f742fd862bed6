/*
 * Handler signature taking a DocumentLockModeWillChangeEventArgs before a lock mode change
 * happens.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentLockModeWillChangeEventHandler(object sender, DocumentLockModeWillChangeEventArgs e);
}
