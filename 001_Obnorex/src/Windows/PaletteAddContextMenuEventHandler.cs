/*
 * Handler signature taking the sender and a PaletteAddContextMenuEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteAddContextMenuEventHandler(object sender, PaletteAddContextMenuEventArgs e);
}
