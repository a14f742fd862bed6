namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptSelectionOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptSelectionOptionsEventHandler(object sender, PromptSelectionOptionsEventArgs e);
}
