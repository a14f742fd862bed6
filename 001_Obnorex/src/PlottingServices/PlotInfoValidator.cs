/*
 * Holds a native plot info validator as an RXObject. Only internal code can create this wrapper,
 * and it refuses a null native pointer.
 */
using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	/// <summary>Wraps GcPlPlotInfoValidator.</summary>
    public sealed class PlotInfoValidator : RXObject
    {
        internal unsafe GcPlPlotInfoValidator* GetImpObj()
        {
            return (GcPlPlotInfoValidator*)this.UnmanagedObject.ToPointer();
        }

        internal unsafe PlotInfoValidator(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            // Becomes true only after the pointer is checked.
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
                // On a null pointer, Dispose(true) runs before the ArgumentNullException
                // propagates.
                if (!success)
                {
                    this.Dispose(true);
                }
            }
        }
    }
}
