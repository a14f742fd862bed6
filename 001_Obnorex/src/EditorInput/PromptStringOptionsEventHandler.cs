namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptStringOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptStringOptionsEventHandler(object sender, PromptStringOptionsEventArgs e);
}
