using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlPlotLogger.</summary>
    /// <remarks>
    /// If the application logging facility (AppLogger) of the SDS module is
    /// not initialized, as described in About the PlotLogger Class, and a call
    /// to this function is made, all the information and warnings reported by
    /// the application is lost.
    /// </remarks>
    public sealed class PlotLogger : DisposableWrapper
    {
        internal unsafe GcPlPlotLogger* GetImpObj()
        {
            return (GcPlPlotLogger*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// A null pointer is refused with ArgumentNullException. Before the exception propagates,
        /// the finally block disposes the instance the base constructor already set up.
        /// </summary>
        internal unsafe PlotLogger(IntPtr unmanagedPointer, bool autoDelete)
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
