/*
 * Handler signature taking the sender and a PointFilterEventArgs payload.
 */
namespace NordaRia.EditorInput
{
	public delegate void PointFilterEventHandler(object sender, PointFilterEventArgs e);
}
