/*
 * Snap kinds use the low bits from 1 to 2048 and modifiers start at 0x10000, leaving 0x1000 to
 * 0x8000 unnamed; for example, End | Center is 5.
 */
namespace NordaRia.EditorInput
{
	public enum ObjectSnapMasks
	{
		End = 1,
		Middle = 2,
		Center = 4,
		Node = 8,
		Quadrant = 0x10,
		Intersection = 0x20,
		Insertion = 0x40,
		Perpendicular = 0x80,
		Tangent = 256,
		Near = 512,
		Quick = 1024,
		ApparentIntersection = 2048,
		Immediate = 0x10000,
		AllowTangent = 0x20000,
		DisablePerpendicular = 0x40000,
		RelativeCartesian = 0x80000,
		RelativePolar = 0x100000,
		NoneOverride = 0x200000
	}
}
