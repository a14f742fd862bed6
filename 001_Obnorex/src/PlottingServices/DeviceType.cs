/*
 * Device kinds: -1 for uninitialized, then system printer 0, PC3 file 1 and one-off config 2.
 */
namespace NordaRia.PlottingServices
{
	public enum DeviceType
	{
		Uninitialized = -1,
		OneOffConfig = 2,
		PC3File = 1,
		SystemPrinter = 0
	}
}
