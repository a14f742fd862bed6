using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	/// <summary>Wraps GcPlPlotProgressDialog.</summary>
	/// <remarks>
	/// It provides a basic progress dialog box that is used for basic 
	/// messages during the plot. This class can be used as a reference
	/// for the implementation of alternative progress dialog boxes.
	/// An instance of the failure notification dialog is provided by the
	/// instance of PlotFactory.
	/// </remarks>
    [Wrapper("PlotProgressDialog")]
    public sealed partial class PlotProgressDialog : PlotProgress
    {
        internal unsafe GcPlPlotProgressDialog* GetImpObj()
        {
            return (GcPlPlotProgressDialog*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// This runs after the PlotProgress constructor's own null guard. A failure in either one
        /// disposes the instance before the exception leaves.
        /// </summary>
        internal unsafe PlotProgressDialog(IntPtr unmanagedPointer, bool autoDelete)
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
		/// PlotProgressDialog objects destroy themselves when they receive a Destroy() message.
		/// </summary>
        protected unsafe sealed override void DeleteUnmanagedObject()
        {
            // Replaces the Globals.delete path in PlotProgress with Destroy(). Sealed, so no
            // further subclass can bring back the direct delete.
            this.Destroy();
        }
    }
}
