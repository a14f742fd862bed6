/*
 * Handler signature taking the sender and a BeginDoubleClickEventArgs describing the double click.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void BeginDoubleClickEventHandler(object sender, BeginDoubleClickEventArgs e);
}
