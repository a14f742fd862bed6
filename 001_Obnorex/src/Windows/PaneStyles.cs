/*
 * Pane style bits from 1 to 0x20, which can be combined with OR.
 */
namespace NordaRia.Windows
{
	public enum PaneStyles
	{
		Normal = 8,
		PopUp = 0x20,
		Command = 0x10,
		Stretch = 4,
		PopOut = 2,
		NoBorders = 1
	}
}
