namespace NordaRia.PlottingServices
{
  public sealed partial class DsdEntryCollection :
    NordaRia.Runtime.DisposableWrapper,
    System.Collections.ICollection
  {
    internal unsafe fp* GetImpObj()
    {
      System.IntPtr a = UnmanagedObject;
      return (fp*)a.ToPointer();
    }
    internal unsafe DsdEntryCollection(
    System.IntPtr unmanagedPointer,
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool autoDelete) :
    base(unmanagedPointer, autoDelete)
    {
      bool flag = false;
      try
      {
        if ((void*)unmanagedPointer.ToPointer() == null)
        {
          throw new System.ArgumentNullException();
        }
        flag = true;
      }
      finally
      {
        if (!flag)
        {
          base.Dispose(true);
        }
      }
    }
    internal System.Collections.IEnumerator IEnumerable_GetEnumerator() => GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => IEnumerable_GetEnumerator();

    [System.Runtime.CompilerServices.SpecialName]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal bool get_IsSynchronized() => false;

    bool System.Collections.ICollection.IsSynchronized => get_IsSynchronized();

    [System.Runtime.CompilerServices.SpecialName]
    internal object get_SyncRoot() => null;

    object System.Collections.ICollection.SyncRoot => get_SyncRoot();
    protected sealed override unsafe void DeleteUnmanagedObject()
    {
      Clear();
      fp* h = GetImpObj();
      if (h != null)
      {
        NordaRia.GcRuntime.Release(*(int*)h - 16);
        NordaRia.GcRuntime.Delete((void*)h, 4u);
      }
    }
    public System.Collections.IEnumerator GetEnumerator() => new DsdEntryCollectionEnumerator(this);

    public unsafe void Clear()
    {
      fp* h = GetImpObj();
      GcPlDSDEntry* a = NordaRia.GcRuntime.Begin(h);
      NordaRia.GcRuntime.Erase(h, NordaRia.GcRuntime.End(h), a);
    }
  }
}
