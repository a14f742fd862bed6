namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Plot cancel states 0 to 2, where CancelStatusCount (3) is one past the highest.
	/// </summary>
	public enum PlotCancelStatus
	{
		Continue = 0,
		CanceledByCancelAllButton = 2,
		CanceledByCaller = 1,
		CancelStatusCount = 3
	}
}
