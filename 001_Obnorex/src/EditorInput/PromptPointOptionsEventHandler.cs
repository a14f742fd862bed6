namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptPointOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptPointOptionsEventHandler(object sender, PromptPointOptionsEventArgs e);
}
