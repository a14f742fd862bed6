/*
 * Title bar side, with Left as 0 and Right as 1.
 */
namespace NordaRia.Windows
{
	public enum PaletteSetTitleBarLocation
	{
		Right = 1,
		Left = 0
	}
}
