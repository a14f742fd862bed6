namespace NordaRia.Publishing
{
  public sealed partial class Publisher
  {
    // Native reactor block (32-bit slots): +0 vtable (none here), +4 GCHandle of this Publisher, +8 mask of the wanted events.
    // It is added to the host's DWF metadata manager, which hands each sheet and entity to Fire* (Module1.GetPublisher).
    private const uint ReactorSize = 12u;

    /// <summary>
    /// ORs eventMask into the reactor's mask. The native block is allocated and registered only on
    /// the first call, when no reactor exists yet.
    /// </summary>
    private unsafe void addDwfMetadataManagerReactorEvent(int eventMask)
    {
      if (m_dwfMetadataManagerReactor == null)
      {
        byte* block = (byte*)Module1.odrxAlloc(ReactorSize);
        *(int*)block = 0;
        // The handle slot is filled before the reactor is registered, so the host can reach this
        // Publisher from its very first callback.
        Module1.InitPublisherHandle((PublisherRoot*)(block + 4), this);
        *(int*)(block + 8) = 0;
        m_dwfMetadataManagerReactor = (MgDwfMetadataManagerReactor*)block;
        Module1.gcdmmAddReactor(m_dwfMetadataManagerReactor);
      }
      *(int*)((byte*)m_dwfMetadataManagerReactor + 8) |= eventMask;
    }

    /// <summary>
    /// Clears the given bits. Once no events remain, the reactor is unregistered before the handle
    /// and block are freed, so the host never calls into freed memory.
    /// </summary>
    private unsafe void removeDwfMetadataManagerReactorEvent(int eventMask)
    {
      if (m_dwfMetadataManagerReactor == null)
      {
        return;
      }
      byte* block = (byte*)m_dwfMetadataManagerReactor;
      *(int*)(block + 8) &= ~eventMask;
      if (*(int*)(block + 8) == 0)
      {
        Module1.gcdmmRemoveReactor(m_dwfMetadataManagerReactor);
        Module1.FreePublisherHandle((PublisherRoot*)(block + 4));
        Module1.odrxFree(block);
        m_dwfMetadataManagerReactor = null;
      }
    }
  }
}
