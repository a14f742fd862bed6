namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a SelectionRemovedEventArgs payload.
	/// </summary>
	public delegate void SelectionRemovedEventHandler(object sender, SelectionRemovedEventArgs e);
}
