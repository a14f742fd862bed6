/*
 * Handler signature taking the sender and a DraggingEventArgs payload.
 */
namespace NordaRia.EditorInput
{
	public delegate void DraggingEventHandler(object sender, DraggingEventArgs e);
}
