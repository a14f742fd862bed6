using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlPlotPageInfo.</summary>
    /// <remarks>
    /// The PlotPageInfo object class aggregates information about
    /// one plot page. An object of this class is
    /// created for each plot page. An independent instance of the PlotPageInfo class must be created for each new
    /// plot operation to avoid conflicts. The PlotPageInfo 
    /// class members are called by PlotReactors implementations to
    /// retrieve, save, or modify information about a plot page.
	/// </remarks>
    [Wrapper("GcPlPlotPageInfo")]
    public sealed class PlotPageInfo : RXObject
    {
        internal unsafe GcPlPlotPageInfo* GetImpObj()
        {
            return (GcPlPlotPageInfo*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Each instance must wrap a non-null pointer. When it does not, the instance disposes
        /// itself in the finally block and ArgumentNullException reaches the caller, so no page
        /// info wraps an empty handle.
        /// </summary>
        internal unsafe PlotPageInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                if (unmanagedPointer.ToPointer() == null)
                {
                    throw new System.ArgumentNullException();
                }
                else
                {
                    success = true;
                }
            }
            finally
            {
                if (!success)
                {
                    this.Dispose(true);
                }
            }
        }
    }
}
