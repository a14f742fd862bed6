namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptNestedEntityOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptNestedEntityOptionsEventHandler(object sender, PromptNestedEntityOptionsEventArgs e);
}
