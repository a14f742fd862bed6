/*
 * Handler signature taking a LayoutSwitchingEventArgs while a layout switch is under way.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void LayoutSwitchingEventHandler(object sender, LayoutSwitchingEventArgs e);
}
