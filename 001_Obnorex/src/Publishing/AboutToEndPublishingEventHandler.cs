namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a general PublishEventArgs as publishing nears its end.
	/// </summary>
	public delegate void AboutToEndPublishingEventHandler(object sender, PublishEventArgs e);
}
