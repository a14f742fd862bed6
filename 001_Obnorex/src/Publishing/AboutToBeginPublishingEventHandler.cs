namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking an AboutToBeginPublishingEventArgs before publishing starts.
	/// </summary>
	public delegate void AboutToBeginPublishingEventHandler(object sender, AboutToBeginPublishingEventArgs e);
}
