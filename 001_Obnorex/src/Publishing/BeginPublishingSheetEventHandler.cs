namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking the sender and a BeginPublishingSheetEventArgs payload.
	/// </summary>
	public delegate void BeginPublishingSheetEventHandler(object sender, BeginPublishingSheetEventArgs e);
}
