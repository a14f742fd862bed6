/*
 * Handler signature taking the sender and a TrayItemBubbleWindowClosedEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void TrayItemBubbleWindowClosedEventHandler(object sender, TrayItemBubbleWindowClosedEventArgs e);
}
