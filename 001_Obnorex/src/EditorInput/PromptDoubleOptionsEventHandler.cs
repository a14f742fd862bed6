namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptDoubleOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptDoubleOptionsEventHandler(object sender, PromptDoubleOptionsEventArgs e);
}
