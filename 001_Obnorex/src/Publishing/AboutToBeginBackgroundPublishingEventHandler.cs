namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking an AboutToBeginBackgroundPublishingEventArgs before background
	/// publishing starts.
	/// </summary>
	public delegate void AboutToBeginBackgroundPublishingEventHandler(object sender, AboutToBeginBackgroundPublishingEventArgs e);
}
