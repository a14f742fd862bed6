namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptKeywordOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptKeywordOptionsEventHandler(object sender, PromptKeywordOptionsEventArgs e);
}
