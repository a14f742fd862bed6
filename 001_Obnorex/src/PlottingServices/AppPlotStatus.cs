namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Plot status codes, with 0 to 4 for the start and outcomes of a plot and negative values for
	/// other notices.
	/// </summary>
	public enum AppPlotStatus
	{
		PlotHadSystemError = 4,
		PlotHadErrors = 3,
		PlotSuccessful = 2,
		ViewPlotLog = 1,
		PlotStart = 0,
		NoPlotYet = -1,
		PlottingMessage = -2,
		DwfFilePlotted = -3
	}
}
