/*
 * Wraps a native array of DSD entries as a non-generic collection that enumerates through its own
 * enumerator and, on final release, erases its entries before freeing the native array.
 */
namespace NordaRia.PlottingServices
{
  public sealed partial class DsdEntryCollection :
    NordaRia.Runtime.DisposableWrapper,
    System.Collections.ICollection
  {
    internal unsafe OdGcPlDSDEntryArray* GetImpObj()
    {
      return (OdGcPlDSDEntryArray*)UnmanagedObject.ToPointer();
    }
    internal unsafe DsdEntryCollection(
    System.IntPtr unmanagedPointer,
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) :
    base(unmanagedPointer, autoDelete)
    {
      // success stays false only if the null check throws, so the finally block disposes the base
      // wrapper before the exception leaves the constructor.
      bool success = false;
      try
      {
        if (unmanagedPointer.ToPointer() == null)
        {
          throw new System.ArgumentNullException();
        }
        success = true;
      }
      finally
      {
        if (!success)
        {
          base.Dispose(true);
        }
      }
    }
    internal System.Collections.IEnumerator IEnumerable_GetEnumerator() => GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => IEnumerable_GetEnumerator();

    /// <summary>
    /// Reports the collection as not synchronized, and SyncRoot below returns null, so callers have
    /// no object to lock on.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal bool get_IsSynchronized() => false;

    bool System.Collections.ICollection.IsSynchronized => get_IsSynchronized();

    [System.Runtime.CompilerServices.SpecialName]
    internal object get_SyncRoot() => null;

    object System.Collections.ICollection.SyncRoot => get_SyncRoot();
    /// <summary>
    /// Clear runs first so the entries are erased while the native array still exists; after that
    /// the array itself is released and deleted, if the pointer is not null.
    /// </summary>
    protected sealed override unsafe void DeleteUnmanagedObject()
    {
      Clear();
      OdGcPlDSDEntryArray* array = GetImpObj();
      if (array != null)
      {
        NordaRia.GcRuntime.Release(*(int*)array - 16);
        NordaRia.GcRuntime.Delete(array, 4u);
      }
    }
    public System.Collections.IEnumerator GetEnumerator() => new DsdEntryCollectionEnumerator(this);

    /// <summary>
    /// Erases the range from the array's begin to its end, which empties it but leaves the array
    /// allocated.
    /// </summary>
    public unsafe void Clear()
    {
      OdGcPlDSDEntryArray* array = GetImpObj();
      GcPlDSDEntry* begin = NordaRia.GcRuntime.Begin(array);
      NordaRia.GcRuntime.Erase(array, NordaRia.GcRuntime.End(array), begin);
    }
  }
}
