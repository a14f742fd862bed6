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
            var imp = UnmanagedObject;
            return (GcPlDSDEntry*)((void*)imp);
        }

        internal unsafe DsdEntry(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            var typeFlag = false;
            try
            {
                if (unmanagedPointer.ToPointer() == null)
                {
                    throw new ArgumentNullException();
                }
                typeFlag = true;
            }
            finally
            {
                if (!typeFlag)
                {
                    Dispose(true);
                }
            }
        }
    }
}
