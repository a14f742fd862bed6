namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature taking the sender and an EndPageEventArgs payload.
	/// </summary>
	public delegate void EndPageEventHandler(object sender, EndPageEventArgs e);
}
