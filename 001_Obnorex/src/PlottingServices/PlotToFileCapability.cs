namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Plot-to-file options: not allowed is 0, allowed is 1 and required is 2.
	/// </summary>
	public enum PlotToFileCapability
	{
		MustPlotToFile = 2,
		PlotToFileAllowed = 1,
		NoPlotToFile = 0
	}
}
