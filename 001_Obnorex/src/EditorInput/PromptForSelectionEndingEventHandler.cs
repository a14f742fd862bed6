namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptForSelectionEndingEventArgs payload.
	/// </summary>
	public delegate void PromptForSelectionEndingEventHandler(object sender, PromptForSelectionEndingEventArgs e);
}
