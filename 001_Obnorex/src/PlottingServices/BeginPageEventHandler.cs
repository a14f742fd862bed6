namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature taking the sender and a BeginPageEventArgs payload.
	/// </summary>
	public delegate void BeginPageEventHandler(object sender, BeginPageEventArgs e);
}
