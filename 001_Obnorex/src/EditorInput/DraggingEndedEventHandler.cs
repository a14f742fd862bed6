/*
 * Handler signature taking the sender and a DraggingEndedEventArgs when dragging ends.
 */
namespace NordaRia.EditorInput
{
	public delegate void DraggingEndedEventHandler(object sender, DraggingEndedEventArgs e);
}
