namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptSelectionResultEventArgs payload.
	/// </summary>
	public delegate void PromptSelectionResultEventHandler(object sender, PromptSelectionResultEventArgs e);
}
