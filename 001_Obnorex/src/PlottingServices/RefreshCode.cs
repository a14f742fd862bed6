namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Refresh targets numbered 1 to 4, with All as 0.
	/// </summary>
	public enum RefreshCode
	{
		RefreshPC3DevicesList = 4,
		RefreshSystemDevicesList = 3,
		RefreshStyleList = 2,
		RefreshDevicesList = 1,
		All = 0
	}
}
