/*
 * Handler signature taking the sender and a PaletteSetSizeEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteSetSizeEventHandler(object sender, PaletteSetSizeEventArgs e);
}
