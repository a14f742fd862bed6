namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishEventArgs when publishing is cancelled or fails.
	/// </summary>
	public delegate void CancelledOrFailedPublishingEventHandler(object sender, PublishEventArgs e);
}
