/*
 * Three cursor modes for dragging, numbered 0 to 2.
 */
namespace NordaRia.EditorInput
{
	public enum DragCursor
	{
		Normal = 0,
		None = 1,
		Selection = 2
	}
}
