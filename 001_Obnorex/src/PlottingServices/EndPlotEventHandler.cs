namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature taking the sender and an EndPlotEventArgs payload.
	/// </summary>
	public delegate void EndPlotEventHandler(object sender, EndPlotEventArgs e);
}
