using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	/// <summary>This class manages PC3 files.
	/// </summary>
    public sealed class PlotConfigManager
    {
        /// <summary>
        /// Private and empty, so no code outside this class can create an instance.
        /// </summary>
        private PlotConfigManager()
        {
        }
    }
}
