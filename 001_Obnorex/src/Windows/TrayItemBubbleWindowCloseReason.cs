/*
 * Reasons a bubble window closed, coded 0 to 6.
 */
namespace NordaRia.Windows
{
	public enum TrayItemBubbleWindowCloseReason
	{
		DocumentDeactivated = 6,
		HyperlinkClicked = 5,
		TimedOut = 4,
		ClosedByUser = 3,
		NoNotifications = 2,
		NoIcons = 1,
		FailedToCreate = 0
	}
}
