namespace NordaRia.EditorInput
{
  public sealed partial class Editor
  {
    // Bits of the input-context events that have handlers (the masks used by the event accessors).
    private long mInputContextEvents;

    // The native input-context reactor (0x18 bytes, 32-bit slots): the handle of this Editor sits at +0x10,
    // where the Reactor* glue (GetEditor) reads it to fire the events.
    private unsafe void addInputContextEvent(long eventMask)
    {
      if (mpContextReactor == null)
      {
        GcMgInputContextReactor* reactor = (GcMgInputContextReactor*)Module1.odrxAlloc(0x18u);
        Module1.AllocEditorRoot((EditorRoot*)((byte*)reactor + 0x10));
        Module1.SetEditorRootTarget((EditorRoot*)((byte*)reactor + 0x10), this);
        mpContextReactor = reactor;
        Module1.gcedAddInputContextReactor(mApDoc.GetImpObj(), reactor);
      }
      mInputContextEvents |= eventMask;
    }

    // The native point monitor or point filter (12 bytes, 32-bit slots): the handle of this Editor at +4 and the
    // handle of the event's handlers at +8, where the PointMonitor*/PointFilter* glue reads them.
    private unsafe byte* newInputPointHandler()
    {
      byte* handler = (byte*)Module1.odrxAlloc(12u);
      Module1.AllocEditorRoot((EditorRoot*)(handler + 4));
      Module1.SetEditorRootTarget((EditorRoot*)(handler + 4), this);
      Module1.AllocHandleRootA((HandleRootA*)(handler + 8));
      return handler;
    }

    private static unsafe void freeInputPointHandler(byte* handler)
    {
      Module1.FreeEditorRoot((EditorRoot*)(handler + 4));
      Module1.FreeHandleRootA((HandleRootA*)(handler + 8));
      Module1.odrxFree(handler);
    }

    private unsafe void removeInputContextEvent(long eventMask)
    {
      mInputContextEvents &= ~eventMask;
      if (mInputContextEvents == 0 && mpContextReactor != null)
      {
        Module1.gcedRemoveInputContextReactor(mApDoc.GetImpObj(), mpContextReactor);
        Module1.ReactorDestructor(mpContextReactor);
        Module1.odrxFree(mpContextReactor);
        mpContextReactor = null;
      }
    }
  }
}
