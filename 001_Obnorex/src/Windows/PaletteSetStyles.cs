/*
 * Palette set style bits combined with OR, where the bits 1 and 0x100 have no name.
 */
namespace NordaRia.Windows
{
	public enum PaletteSetStyles
	{
		ShowCloseButton = 8,
		Notify = 0x400,
		SingleRowDock = 0x200,
		UsePaletteNameAsTitleForSingle = 0x80,
		ShowTabForSingle = 0x40,
		Snappable = 0x20,
		NameEditable = 0x10,
		ShowPropertiesMenu = 4,
		ShowAutoHideButton = 2
	}
}
