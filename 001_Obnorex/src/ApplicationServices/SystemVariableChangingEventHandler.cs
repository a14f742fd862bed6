/*
 * Handler signature taking a SystemVariableChangingEventArgs before a system variable changes.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void SystemVariableChangingEventHandler(object sender, SystemVariableChangingEventArgs e);
}
