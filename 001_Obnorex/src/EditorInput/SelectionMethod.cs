/*
 * How an item was selected, numbered 0 to 5, or -1 when that is unavailable.
 */
namespace NordaRia.EditorInput
{
	public enum SelectionMethod
	{
		NonGraphical = 0,
		PickPoint = 1,
		Window = 2,
		Crossing = 3,
		Fence = 4,
		SubEntity = 5,
		Unavailable = -1
	}
}
