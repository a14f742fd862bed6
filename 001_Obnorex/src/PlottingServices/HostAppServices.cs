using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlHostAppServices.</summary>
    /// <remarks>
    /// This class <b>should not</b> be instantiated directly. 
	/// Within a managed application, specific implementations
	/// will override the IHostAppServices.
    /// </remarks>
    public sealed class HostAppServices
    {
        /// <summary>
        /// This class should not be instantiated directly. Hence should never get here
        /// </summary>
        private HostAppServices()
        {
            // Throwing here means no instance can ever exist, even through reflection. Every
            // member is static.
            throw new NordaRia.Runtime.Exception(ErrorStatus.NotImplementedYet);
        }
    
        /// <summary>Flushes the job queue and updates the plot status.</summary>
        /// <param name="status">The status of the job handler.</param>
        /// <param name="message">The message shown on the progress box.</param>
        public static void UpdatePlotJobStatus(AppPlotStatus status, String message)
        {
            // Every call raises a NordaRia.Runtime.Exception with NotImplementedYet, so callers
            // must be ready to catch it.
            throw new NordaRia.Runtime.Exception(ErrorStatus.NotImplementedYet);
        }

        /// <summary>Return a pointer to a PlotLogger object without 
        /// creating it. 
	    /// The PlotLogger object is provided to the application level
	    /// for the first time the application calls the PlotLogger function.</summary>
        public static PlotLogger PlotLogger
        {
            // Reading this property raises the same exception.
            get
            {
                throw new NordaRia.Runtime.Exception(ErrorStatus.NotImplementedYet);
            }
        }
    }
}
