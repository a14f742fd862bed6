namespace NordaRia.PlottingServices
{
  public sealed partial class DsdEntryCollection
  {
    /// <summary>
    /// Gets the number of entries (the logical length of the native array buffer).
    /// </summary>
    public unsafe int Count
    {
      get
      {
        OdGcPlDSDEntryArray* array = GetImpObj();
        // The first int of the array object is the buffer address, and the length sits 4 bytes
        // before it (-16 + 12 = -4).
        return *(int*)(*(int*)array - 16 + 12);
      }
    }

    /// <summary>
    /// Gets the entry at the given index. It stays owned by the collection.
    /// </summary>
    public unsafe DsdEntry this[int index]
    {
      get
      {
        if (index < 0 || index >= Count)
        {
          throw new System.ArgumentOutOfRangeException("index");
        }
        OdGcPlDSDEntryArray* array = GetImpObj();
        // Entries are 8 bytes apart, so index 3 is read at buffer + 24.
        GcPlDSDEntry* entry = (GcPlDSDEntry*)(index * 8 + *(int*)array);
        return new DsdEntry(new System.IntPtr(entry), false);
      }
    }

    void System.Collections.ICollection.CopyTo(System.Array array, int index)
    {
      if (array == null)
      {
        throw new System.ArgumentNullException("array");
      }
      int count = Count;
      // Example: length 5, index 2 and Count 4 give 3 < 4, which throws before anything is
      // written.
      if (index < 0 || array.Length - index < count)
      {
        throw new System.ArgumentOutOfRangeException("index");
      }
      for (int i = 0; i < count; i++)
      {
        array.SetValue(this[i], index + i);
      }
    }
  }
}
