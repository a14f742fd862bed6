namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a SelectionAddedEventArgs payload.
	/// </summary>
	public delegate void SelectionAddedEventHandler(object sender, SelectionAddedEventArgs e);
}
