namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishSheetEventArgs at the start of a sheet.
	/// </summary>
	public delegate void BeginSheetEventHandler(object sender, PublishSheetEventArgs e);
}
