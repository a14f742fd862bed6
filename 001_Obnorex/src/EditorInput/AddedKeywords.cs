/*
 * Selection keyword options given distinct bit values, so several can be combined with OR.
 */
namespace NordaRia.EditorInput
{
	public enum AddedKeywords
	{
		All = 4,
		CrossingCPolygon = 0x20,
		Fence = 0x40,
		Group = 0x400,
		Last = 128,
		LastAllPrevious = 1,
		Multiple = 0x10,
		PickImplied = 2,
		Previous = 256,
		WindowCrossingBoxWPolygonCPolygon = 8,
		WindowWPolygon = 0x200
	}
}
