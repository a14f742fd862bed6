/*
 * Holds a native plot configuration object as an RXObject so managed code can pass it around. Only
 * internal code can build one, and only from a non-null native pointer.
 */
using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	/// <summary>Wraps GcPlPlotConfigInfo.</summary>
    public sealed class PlotConfigInfo : RXObject
    {
        internal unsafe GcPlPlotConfigInfo* GetImpObj()
        {
            // Reinterprets the stored handle as the native type so other members of this class can
            // call into it.
            return (GcPlPlotConfigInfo*)this.UnmanagedObject.ToPointer();
        }

        internal unsafe PlotConfigInfo(IntPtr unmanagedPointer, bool autoDelete)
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
                // A null pointer makes the constructor throw. This releases the half-built wrapper
                // through Dispose(true) before the exception leaves the constructor.
                if (!success)
                {
                    this.Dispose(true);
                }
            }
        }
    }
}
