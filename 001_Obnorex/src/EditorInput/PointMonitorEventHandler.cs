/*
 * Handler signature taking the sender and a PointMonitorEventArgs payload.
 */
namespace NordaRia.EditorInput
{
	public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);
}
