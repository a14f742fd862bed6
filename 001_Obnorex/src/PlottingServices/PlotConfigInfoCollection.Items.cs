/*
 * Exposes a native plot-config array as a read-only collection. The count comes from the buffer
 * header, and each item is a non-owning wrapper over an 8-byte element. CopyTo checks its
 * arguments and then fills the target through the indexer.
 */
using System;
using System.Collections;

namespace NordaRia.PlottingServices
{
    public sealed partial class PlotConfigInfoCollection
    {
        /// <summary>
        /// Gets the number of PlotConfigInfo objects in the collection
        /// (the logical length of the native array buffer).
        /// </summary>
        public unsafe int Count
        {
            get
            {
                OdPlPlotConfigInfoArray* unmanagedObject = this.GetImpObj();
                // The count sits 4 bytes before the data, since the header starts 16 bytes back
                // and holds the count at +12. With data at 0x1000, the count is read from 0x0FFC.
                return *(int*)(*(int*)unmanagedObject - 16 + 12);
            }
        }

        /// <summary>
        /// Gets the PlotConfigInfo at the given index. It stays owned by the collection.
        /// </summary>
        public unsafe PlotConfigInfo this[int index]
        {
            get
            {
                if (index < 0 || index >= this.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                OdPlPlotConfigInfoArray* unmanagedObject = this.GetImpObj();
                // Elements are 8 bytes apart, so index 3 lies 24 bytes past the data start.
                GcPlPlotConfigInfo* info = (GcPlPlotConfigInfo*)(index * 8 + *(int*)unmanagedObject);
                return new PlotConfigInfo(new IntPtr(info), false);
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            int count = this.Count;
            // Room check: a 5-slot array with index 2 and 4 items gives 3 < 4, so it throws before
            // anything is written.
            if (index < 0 || array.Length - index < count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            for (int i = 0; i < count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        bool ICollection.IsSynchronized
        {
            get { return this.get_IsSynchronized(); }
        }

        object ICollection.SyncRoot
        {
            get { return this.get_SyncRoot(); }
        }
    }
}
