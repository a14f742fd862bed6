/*
 * Managed wrapper over an unmanaged GcPlDSDEntry pointer held by the RXObject base; GetImpObj
 * reads that pointer back with its native type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.PlottingServices
{
    [Wrapper("GcPlDSDEntry")]
    public sealed class DsdEntry : RXObject
    {
        internal unsafe GcPlDSDEntry* GetImpObj()
        {
            return (GcPlDSDEntry*)UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// The base constructor runs first, so a null pointer is rejected afterwards: the finally
        /// block calls Dispose(true), then the ArgumentNullException propagates.
        /// </summary>
        internal unsafe DsdEntry(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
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
