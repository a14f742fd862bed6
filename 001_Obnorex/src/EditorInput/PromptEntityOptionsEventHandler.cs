namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptEntityOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptEntityOptionsEventHandler(object sender, PromptEntityOptionsEventArgs e);
}
