namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Output sheet types numbered 0 to 6, covering single and multi variants.
	/// </summary>
	public enum SheetType
	{
		MultiPdf = 6,
		SinglePdf = 5,
		MultiDwfx = 4,
		SingleDwfx = 3,
		OriginalDevice = 2,
		MultiDwf = 1,
		SingleDwf = 0
	}
}
