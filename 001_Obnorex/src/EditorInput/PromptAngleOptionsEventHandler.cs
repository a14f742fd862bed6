namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptAngleOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptAngleOptionsEventHandler(object sender, PromptAngleOptionsEventArgs e);
}
