/*
 * Each changed setting has its own bit from 1 up to 0x400000, and NoChanges is 0. Scale takes
 * 0x40000, between PlotViewName and CurrentStyleSheet, so PlotType | Scale is 0x48000.
 */
namespace NordaRia.PlottingServices
{
	public enum MergeStatus
	{
		DrawViewportsFirst = 4194304,
		PrintLineWeights = 2097152,
		ScaleLineWeights = 1048576,
		CurrentStyleSheet = 524288,
		PlotViewName = 131072,
		PlotWindowArea = 65536,
		PlotType = 32768,
		ShadePlotCustomDpi = 16384,
		ShadePlotResLevel = 8192,
		ShadePlot = 4096,
		PlotHidden = 2048,
		PlotCentered = 1024,
		PlotRotation = 512,
		ShowPlotStyles = 256,
		PlotPlotStyles = 128,
		PlotViewportBorders = 64,
		PlotPaperUnits = 32,
		PlotOrigin = 16,
		CanonicalMediaName = 8,
		PlotPaperSize = 4,
		PlotPaperMargins = 2,
		PlotConfigurationName = 1,
		NoChanges = 0,
		Scale = 262144
	}
}
