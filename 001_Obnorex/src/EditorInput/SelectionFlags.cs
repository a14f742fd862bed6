/*
 * Selection detail bits running from 1 to 0x200, where Normal (0) means no bit is set.
 */
namespace NordaRia.EditorInput
{
	public enum SelectionFlags
	{
		Normal = 0,
		PickPoints = 1,
		Duplicates = 2,
		NestedEntities = 4,
		SubEntities = 8,
		SinglePick = 0x10,
		PickfirstSet = 0x20,
		PreviousSet = 0x40,
		SubSelection = 0x80,
		Undo = 0x100,
		FailedPickAuto = 0x200
	}
}
