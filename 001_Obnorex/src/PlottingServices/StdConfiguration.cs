namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Standard device configurations numbered in sequence from 0 (NoneDevice) to 9.
	/// </summary>
	public enum StdConfiguration
	{
		PublishToWebDWFx = 9,
		DWFxePlot = 8,
		PublishToWebPng = 7,
		PublishToWebJpg = 6,
		PublishToWebDwf = 5,
		DwfEplotOptForViewing = 4,
		DwfEplotOptForPlotting = 3,
		Dwf6ePlot = 2,
		DefaultWindowsSysPrinter = 1,
		NoneDevice = 0
	}
}
