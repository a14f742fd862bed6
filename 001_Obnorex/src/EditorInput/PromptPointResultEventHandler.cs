namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptPointResultEventArgs payload.
	/// </summary>
	public delegate void PromptPointResultEventHandler(object sender, PromptPointResultEventArgs e);
}
