namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptStringResultEventArgs payload.
	/// </summary>
	public delegate void PromptStringResultEventHandler(object sender, PromptStringResultEventArgs e);
}
