namespace NordaRia.Publishing
{
	/// <summary>
	/// Handler signature taking a PublishUIEventArgs to set up the options dialog.
	/// </summary>
	public delegate void InitPublishOptionsDialogEventHandler(object sender, PublishUIEventArgs e);
}
