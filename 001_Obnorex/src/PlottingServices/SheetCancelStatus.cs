namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Sheet cancel states, where 0 continues and 1 to 3 name the source of the cancellation.
	/// </summary>
	public enum SheetCancelStatus
	{
		Continue = 0,
		CanceledByCaller = 3,
		CanceledByCancelAllButton = 2,
		CanceledByCancelButton = 1
	}
}
