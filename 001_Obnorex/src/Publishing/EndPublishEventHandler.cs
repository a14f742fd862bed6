namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishEventArgs when publishing ends.
	/// </summary>
	public delegate void EndPublishEventHandler(object sender, PublishEventArgs e);
}
