/*
 * State event codes: Hide 0, Show 1 and ThemeChange 4.
 */
namespace NordaRia.Windows
{
	public enum StateEventIndex
	{
		Hide = 0,
		ThemeChange = 4,
		Show = 1
	}
}
