/*
 * Handler signature taking the sender and a PaletteActivatedEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteActivatedEventHandler(object sender, PaletteActivatedEventArgs e);
}
