/*
 * Dock sides as bits from 0x1000 to 0x8000, with None as 0.
 */
namespace NordaRia.Windows
{
	public enum DockSides
	{
		None = 0,
		Bottom = 0x8000,
		Right = 0x4000,
		Top = 0x2000,
		Left = 0x1000
	}
}
