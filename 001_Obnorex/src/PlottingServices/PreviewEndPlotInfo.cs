/*
 * Wraps a native preview end-plot structure and exposes a status value for it.
 */
using System;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>
    /// Wraps GCPL_PREVIEWENDPLOT.
    /// </summary>
    [Wrapper("GCPL_PREVIEWENDPLOT")]
    public sealed class PreviewEndPlotInfo : DisposableWrapper
    {
        internal unsafe GCPL_PREVIEWENDPLOT* GetImpObj()
        {
            // Casts the stored handle to the native structure type for internal callers.
            return (GCPL_PREVIEWENDPLOT*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Passes the pointer and ownership flag straight to the base wrapper, with no null check
        /// here.
        /// </summary>
        internal PreviewEndPlotInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Gets the preview status code.
        /// </summary>
        public PreviewEndPlotStatus Status
        {
            get { return PreviewEndPlotStatus.Normal; }
        }
    }
}
