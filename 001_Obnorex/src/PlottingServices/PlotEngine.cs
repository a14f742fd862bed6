using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlPlotEngine.</summary>
    /// <remarks>
    ///  This class defines the default behavior of a plot engine to it
    /// should be used to access the service plot engine when printing.
	/// The application receives an instance of the plot engine 
	/// every time it requests one. The application performs
    /// the printing through the plot engine interface by setting up
    /// the printing environment through the PlotInfo object, starting
    /// the printing process, and 
    /// controlling the sheets
	/// that are being printed.
    /// </remarks>
    [Wrapper("GcPlPlotEngine")]
	public sealed partial class PlotEngine : DisposableWrapper
    {
        internal unsafe GcPlPlotEngine* GetImpObj()
        {
            return (GcPlPlotEngine*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Same null-pointer guard as the other wrappers. When the exception is thrown, success
        /// stays false and the finally block disposes the instance.
        /// </summary>
        internal unsafe PlotEngine(IntPtr unmanagedPointer, bool autoDelete)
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

        /// <summary>
        /// PlotEngine objects destroy themselves when they receive a Destroy() message.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
            // The engine is released through its own Destroy() call rather than through a
            // Globals.delete like the one PlotProgress uses.
            Destroy();
        }
    }
}
