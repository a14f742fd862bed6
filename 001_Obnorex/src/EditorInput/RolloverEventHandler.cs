namespace NordaRia.EditorInput
{
	/// <summary>
	/// Handler signature taking the sender and a RolloverEventArgs payload.
	/// </summary>
	public delegate void RolloverEventHandler(object sender, RolloverEventArgs e);
}
