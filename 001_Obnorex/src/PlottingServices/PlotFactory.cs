using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlPlotFactory.</summary>
    /// <remarks>
    /// The PlotFactory class incorporates global state, business logic, 
    /// and generic operations for a PlotEngine class.
	/// An instance of this class constructs new PlotEngine objects
    /// and provides global data for the PlotEngine objects.
	/// This class adheres to the generic Gang of Four (GoF)
    /// Abstract Factory pattern for C++.
	/// The global environment specifies a single, unchanging 
    /// business framework for the PlotEngine objects, and the PlotEngine
	/// class delegates all environment-specific details to 
	/// this business framework.
    /// </remarks>
    [Wrapper("GcPlPlotFactory")]
    public sealed class PlotFactory : DisposableWrapper
    {
        /// <summary>
        /// The pointer must be non-null. Otherwise the constructor disposes itself in the finally
        /// block and throws ArgumentNullException.
        /// </summary>
        internal unsafe PlotFactory(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) 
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
        /// The constructor ensured the pointer was non-null at creation. This cast adds no check of
        /// its own.
        /// </summary>
        internal unsafe GcPlPlotFactory * GetImpObj()
        {
            return (GcPlPlotFactory*)this.UnmanagedObject.ToPointer();
        }
    }
}
