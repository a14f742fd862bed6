/*
 * Handler signature taking the sender and a PaletteSetMoveEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PaletteSetMoveEventHandler(object sender, PaletteSetMoveEventArgs e);
}
