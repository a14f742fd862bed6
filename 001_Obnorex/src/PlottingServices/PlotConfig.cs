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
            var imp = UnmanagedObject;
            return (GcPlPlotConfig*)((void*)imp);
        }

        internal unsafe PlotConfig(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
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
