/*
 * Status bar panes, each with a distinct number from 0 to 23, where All is 24, one past the
 * highest.
 */
namespace NordaRia.Windows
{
	public enum DefaultPane
	{
		Table = 13,
		All = 24,
		LayoutMoreIcon = 23,
		LayoutIcon = 22,
		ModelIcon = 21,
		LayoutModelIcons = 20,
		DynamicUcs = 19,
		DynamicInput = 18,
		ViewportMaximizeNext = 17,
		ViewportMaximize = 16,
		ViewportMaximizePrevious = 15,
		Spacer = 14,
		Float = 12,
		ObjectSnap = 11,
		Paper = 9,
		PaperModel = 8,
		ObjectTrack = 6,
		Polar = 5,
		Ortho = 4,
		Snap = 2,
		CursorCoordinates = 1,
		ModeMacro = 0,
		Model = 10,
		LineWeight = 7,
		Grid = 3
	}
}
