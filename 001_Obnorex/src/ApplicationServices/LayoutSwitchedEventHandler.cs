/*
 * Handler signature taking the sender and a LayoutSwitchedEventArgs after a layout switch.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void LayoutSwitchedEventHandler(object sender, LayoutSwitchedEventArgs e);
}
