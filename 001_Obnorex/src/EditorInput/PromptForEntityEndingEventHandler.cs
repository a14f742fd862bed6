namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptForEntityEndingEventArgs payload.
	/// </summary>
	public delegate void PromptForEntityEndingEventHandler(object sender, PromptForEntityEndingEventArgs e);
}
