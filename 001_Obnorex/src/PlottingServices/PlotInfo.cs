/*
 * Wraps a native plot-info pointer and refuses a null one.
 */
using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	/// <summary>Wraps GcPlPlotInfo.</summary>
    [Wrapper("GcPlPlotInfo")]
    public sealed class PlotInfo : RXObject
    {
        internal unsafe PlotInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                // The base constructor has already run, so on a null pointer the finally block
                // disposes this half-built wrapper before the ArgumentNullException leaves the
                // constructor.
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
