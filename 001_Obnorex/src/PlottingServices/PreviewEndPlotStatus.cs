namespace NordaRia.PlottingServices
{
	/// <summary>
	/// How a preview ended, coded 0 to 4.
	/// </summary>
	public enum PreviewEndPlotStatus
	{
		Previous = 4,
		Plot = 1,
		Normal = 0,
		Next = 3,
		Cancel = 2
	}
}
