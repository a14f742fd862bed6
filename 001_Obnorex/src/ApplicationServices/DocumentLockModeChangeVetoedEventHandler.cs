/*
 * Handler signature for a vetoed lock mode change, taking a DocumentLockModeChangeVetoedEventArgs.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void DocumentLockModeChangeVetoedEventHandler(object sender, DocumentLockModeChangeVetoedEventArgs e);
}
