namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishEventArgs before a file is moved.
	/// </summary>
	public delegate void AboutToMoveFileEventHandler(object sender, PublishEventArgs e);
}
