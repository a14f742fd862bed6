namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature taking the sender and a BeginDocumentEventArgs payload.
	/// </summary>
	public delegate void BeginDocumentEventHandler(object sender, BeginDocumentEventArgs e);
}
