namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature taking the sender and a BeginPlotEventArgs payload.
	/// </summary>
	public delegate void BeginPlotEventHandler(object sender, BeginPlotEventArgs e);
}
