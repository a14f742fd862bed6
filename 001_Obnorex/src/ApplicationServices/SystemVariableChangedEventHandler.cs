/*
 * Handler signature taking a SystemVariableChangedEventArgs after a system variable changes.
 */
namespace NordaRia.ApplicationServices
{
	public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);
}
