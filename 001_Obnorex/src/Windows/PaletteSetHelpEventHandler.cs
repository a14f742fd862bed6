/*
 * Handler signature taking the sender and a PaletteSetHelpEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteSetHelpEventHandler(object sender, PaletteSetHelpEventArgs e);
}
