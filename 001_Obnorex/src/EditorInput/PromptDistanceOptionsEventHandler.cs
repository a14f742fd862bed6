namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a PromptDistanceOptionsEventArgs payload.
	/// </summary>
	public delegate void PromptDistanceOptionsEventHandler(object sender, PromptDistanceOptionsEventArgs e);
}
