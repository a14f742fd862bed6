/*
 * Bit flags describing how an input point was obtained; some members name groups of bits rather
 * than a single bit.
 */
namespace NordaRia.EditorInput
{
	public enum PointHistoryBits
	{
		Tablet = 1,
		NotDigitizer = 2,
		LastPoint = 4,
		Gripped = 8,
		CartSnapped = 0x10,
		Ortho = 0x20,
		CyclingPoint = 0x40,
		ObjectSnapped = 0x80,
		PolarAngle = 0x100,
		Aligned = 0x400,
		AppFiltered = 0x800,
		ForcedPick = 0x1000,
		/// <summary>
		/// 0xE000 is UsedPickBox, UsedObjectSnapBox and PickAborted together, and a history with
		/// none of them set masks to DidNotPick (0).
		/// </summary>
		PickMask = 0xE000,
		DidNotPick = 0,
		UsedPickBox = 0x2000,
		UsedObjectSnapBox = 0x4000,
		PickAborted = 0x8000,
		XPending = 0x10000,
		YPending = 0x20000,
		ZPending = 0x40000,
		/// <summary>
		/// 0x70000 is XPending, YPending and ZPending together (0x10000 + 0x20000 + 0x40000).
		/// </summary>
		CoordinatePending = 0x70000,
		FromKeyboard = 0x80000,
		NotInteractive = 0x100000
	}
}
