namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptIntegerResultEventArgs payload.
	/// </summary>
	public delegate void PromptIntegerResultEventHandler(object sender, PromptIntegerResultEventArgs e);
}
