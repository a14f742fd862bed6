/*
 * Managed wrapper for an unmanaged GcPlPlotConfig pointer kept by the RXObject base, with
 * GetImpObj casting it back to the native type.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
using NordaRia.Runtime;
namespace NordaRia.PlottingServices
{
    public sealed class PlotConfig : RXObject
    {
        internal unsafe GcPlPlotConfig* GetImpObj()
        {
            return (GcPlPlotConfig*)UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// A null pointer is detected only after the base constructor has run; the finally block
        /// then calls Dispose(true) before the ArgumentNullException leaves.
        /// </summary>
        internal unsafe PlotConfig(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            var success = false;
            try
            {
                if (unmanagedPointer.ToPointer() == null)
                {
                    throw new ArgumentNullException();
                }
                success = true;
            }
            finally
            {
                if (!success)
                {
                    Dispose(true);
                }
            }
        }
    }
}
