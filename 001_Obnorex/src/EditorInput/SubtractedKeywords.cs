/*
 * Keyword bits that match AddedKeywords wherever the names match, plus AddRemove (0x800) and
 * BoxAuto (8).
 */
namespace NordaRia.EditorInput
{
	public enum SubtractedKeywords
	{
		AddRemove = 0x800,
		All = 4,
		BoxAuto = 8,
		CrossingCPolygon = 0x20,
		Fence = 0x40,
		Group = 0x400,
		Last = 128,
		LastAllGroupPrevious = 1,
		Multiple = 0x10,
		PickImplied = 2,
		Previous = 256,
		WindowWPolygon = 0x200
	}
}
