namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishSheetEventArgs at the end of a sheet.
	/// </summary>
	public delegate void EndSheetEventHandler(object sender, PublishSheetEventArgs e);
}
