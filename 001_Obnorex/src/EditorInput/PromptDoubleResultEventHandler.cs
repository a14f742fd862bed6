namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptDoubleResultEventArgs payload.
	/// </summary>
	public delegate void PromptDoubleResultEventHandler(object sender, PromptDoubleResultEventArgs e);
}
