/*
 * Exposes a native array of plot configuration entries as a disposable .NET ICollection.
 * Enumeration goes from the explicit IEnumerable method, through IEnumerable_GetEnumerator, to
 * GetEnumerator, which returns an index-based enumerator over this collection's Count and indexer.
 * When the wrapper owns the native array, DeleteUnmanagedObject frees the array's buffer and then
 * the array object.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
    /// <summary>Wraps GcPlPlotConfigInfoArray.</summary>
    [Wrapper("OdPlPlotConfigInfoArray")]
    public sealed partial class PlotConfigInfoCollection : DisposableWrapper, System.Collections.ICollection, System.Collections.IEnumerable
    {
        internal unsafe OdPlPlotConfigInfoArray* GetImpObj()
        {
            return (OdPlPlotConfigInfoArray*)this.UnmanagedObject.ToPointer();
        }

        internal unsafe PlotConfigInfoCollection(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            // Stays false unless the null check passes, so the finally block can tell whether the
            // constructor failed.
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

        ///////////////////////////////////////////////////////////////////////////
        // IEnumerable Members

        /// <summary>
		/// Required method.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.IEnumerable_GetEnumerator();
        }

        /// <summary>
		/// Required method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal bool get_IsSynchronized()
        {
            // Reports that access is not synchronized, so callers must do their own locking.
            return false;
        }

        /// <summary>
		/// Required method.
        /// </summary>
        internal Object get_SyncRoot()
        {
            return null;
        }

        /// <summary>
		/// Required method.
        /// </summary>
        internal IEnumerator IEnumerable_GetEnumerator()
        {
            return this.GetEnumerator();
        }
        /// <summary>
        /// PlotConfigInfoCollection objects are not directly created by user code.
        /// </summary>
        protected unsafe sealed override void DeleteUnmanagedObject()
        {
            OdPlPlotConfigInfoArray* unmanagedObject = this.GetImpObj();
            // A null handle skips both release calls.
            if (unmanagedObject != null)
            {
                // The buffer reference is read from the array object itself, so it must be
                // released before Globals.delete frees that object.
                Globals.ReleaseArrayBuffer(*(int*)unmanagedObject - 16);
                Globals.delete(unmanagedObject, 4);
            }
        }

        /// <summary>
		/// Returns an enumerator that can iterate through the PlotConfigInfoCollection.
		/// </summary>
        public IEnumerator GetEnumerator()
        {
            // A new enumerator is returned on each call and starts before the first entry, so
            // separate loops do not share a position.
            return new PlotConfigInfoCollectionEnumerator(this);
        }
    }
}
