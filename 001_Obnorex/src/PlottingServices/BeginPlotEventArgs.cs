using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlPlotProgress.</summary>
    /// <remarks>
    /// The PlotProgress class, which derives from the DisposableWrapper class,
    /// provides access to the behavior of the
    /// plot engine in progress during the printing operation. 
    /// It provides a way to know through the 
    /// PlotProgress pointer the current activity progress by providing a message.
    /// </remarks>
    [Wrapper("GcPlPlotProgress")]
    public class PlotProgress : DisposableWrapper
    {
        internal unsafe GcPlPlotProgress* GetImpObj()
        {
            return (GcPlPlotProgress*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// The base constructor has already taken the pointer when the null check below runs. A
        /// rejected pointer is handled in the finally block.
        /// </summary>
        internal unsafe PlotProgress(IntPtr unmanagedPointer, bool autoDelete)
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
                // Dispose this half-built wrapper before the ArgumentNullException leaves, because
                // the caller never gets a reference to it.
                if (!success)
                {
                    this.Dispose(true);
                }
            }
        }

        /// <summary>
        /// PlotProgress objects are not directly created by user code.
        /// </summary>
        protected unsafe override void DeleteUnmanagedObject()
        {
            // PlotProgressDialog seals its own override that calls Destroy(), so this delete path
            // serves plain PlotProgress wrappers.
            Globals.delete(this.GetImpObj(), 4);   
        }
    }
    /// <summary>Contains data specific to the BeginPlot event.</summary>
	public class BeginPlotEventArgs : EventArgs
    {
        PlotProgress   m_pProgress;
        PlotType       m_plotType;

        public BeginPlotEventArgs(PlotProgress progress, PlotType plotType)
        {
            m_pProgress = progress;
            m_plotType = plotType;
        }

        /// <summary>
        /// Private, so the defaults (no progress object, PlotType.Plot) can only be reached from
        /// inside this class.
        /// </summary>
        private BeginPlotEventArgs()
        {
            m_pProgress = null;
            m_plotType = PlotType.Plot;
        }

        /// <summary>
        /// Gets the PlotType (Plot, Publish, Preview) of the plot.
        /// </summary>
        public PlotType PlotType
        {
            get
            {
                return m_plotType;
            }
        }

        /// <summary>
        /// Gets the PlotProgress object.
        /// </summary>
        public PlotProgress PlotProgress
        {
            get
            {
                return m_pProgress;
            }
        }
    }
}
