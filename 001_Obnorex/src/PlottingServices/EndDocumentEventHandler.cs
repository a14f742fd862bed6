namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature taking the sender and an EndDocumentEventArgs payload.
	/// </summary>
	public delegate void EndDocumentEventHandler(object sender, EndDocumentEventArgs e);
}
