namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Preview engine bits: Plot 1, NextSheet 2 and PreviousSheet 4.
	/// </summary>
	public enum PreviewEngineFlags
	{
		PreviousSheet = 4,
		NextSheet = 2,
		Plot = 1
	}
}
