/*
 * Handler signature taking the sender and a PaletteSetStateEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);
}
