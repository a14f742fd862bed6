namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Plot kinds numbered 0 to 3: plot, preview, background packaging and background plot.
	/// </summary>
	public enum PlotType
	{
		Preview = 1,
		BackgroundPlot = 3,
		BackgroundPackaging = 2,
		Plot = 0
	}
}
