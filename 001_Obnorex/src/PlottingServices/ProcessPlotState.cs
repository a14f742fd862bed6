namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Plot state: 0 for not plotting, 1 for foreground and 2 for background.
	/// </summary>
	public enum ProcessPlotState
	{
		BackgroundPlotting = 2,
		ForegroundPlotting = 1,
		NotPlotting = 0
	}
}
