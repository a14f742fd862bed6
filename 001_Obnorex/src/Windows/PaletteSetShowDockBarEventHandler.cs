/*
 * Handler signature taking the sender and a PaletteShowDockBarEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteSetShowDockBarEventHandler(object sender, PaletteShowDockBarEventArgs e);
}
