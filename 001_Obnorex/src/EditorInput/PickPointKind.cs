/*
 * Kinds of pick line, numbered 0 to 2: infinite line, ray or line segment.
 */
namespace NordaRia.EditorInput
{
	public enum PickPointKind
	{
		InfiniteLine = 0,
		Ray = 1,
		LineSegment = 2
	}
}
