namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptIntegerOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptIntegerOptionsEventHandler(object sender, PromptIntegerOptionsEventArgs e);
}
