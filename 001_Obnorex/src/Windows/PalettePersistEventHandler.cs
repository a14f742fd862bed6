/*
 * Handler signature taking the sender and a PalettePersistEventArgs payload.
 */
namespace NordaRia.Windows
{
	public delegate void PalettePersistEventHandler(object sender, PalettePersistEventArgs e);
}
