namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptNestedEntityResultEventArgs payload.
	/// </summary>
	public delegate void PromptNestedEntityResultEventHandler(object sender, PromptNestedEntityResultEventArgs e);
}
