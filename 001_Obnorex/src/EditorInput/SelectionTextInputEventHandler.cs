namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a SelectionTextInputEventArgs payload.
	/// </summary>
	public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);
}
