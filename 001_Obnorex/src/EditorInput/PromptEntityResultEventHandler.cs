namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptEntityResultEventArgs payload.
	/// </summary>
	public delegate void PromptEntityResultEventHandler(object sender, PromptEntityResultEventArgs e);
}
