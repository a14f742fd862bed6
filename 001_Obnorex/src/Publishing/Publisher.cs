/*
 * Collects handlers for the stages of a publishing run and raises them through Fire methods, each
 * of which does nothing when its event has no handler and otherwise calls it with this publisher
 * as sender. The sheet and entity events (BeginSheet, EndSheet, BeginEntity, EndEntity) also
 * register a reactor event with a per-event value when their first handler is added, and
 * unregister it when the last one is removed. The other events only combine or remove delegates in
 * their backing fields.
 */
namespace NordaRia.Publishing
{
  using System;
  using NordaRia.PlottingServices;

  public sealed partial class Publisher : MarshalByRefObject
  {
    private unsafe MgDwfMetadataManagerReactor* m_dwfMetadataManagerReactor = null;
    /// <summary>
    /// Each of these fields holds the combined delegate for one event, and null means no handler is
    /// subscribed; the Fire methods and the first-add and last-remove checks rely on that.
    /// </summary>
    private AboutToBeginBackgroundPublishingEventHandler m_pAboutToBeginBackgroundPublishingEvent = null;
    private AboutToBeginPublishingEventHandler m_pAboutToBeginPublishingEvent = null;
    private BeginPublishingSheetEventHandler m_pBeginPublishingSheetEvent = null;
    private BeginAggregationEventHandler m_pBeginAggregationEvent = null;
    private AboutToEndPublishingEventHandler m_pAboutToEndPublishingEvent = null;
    private AboutToMoveFileEventHandler m_pAboutToMoveFileEvent = null;
    private EndPublishEventHandler m_pEndPublishEvent = null;
    private CancelledOrFailedPublishingEventHandler m_pCancelledOrFailedPublishingEvent = null;
    private InitPublishOptionsDialogEventHandler m_pInitPublishOptionsDialogEvent = null;
    private BeginSheetEventHandler m_pBeginSheetEvent = null;
    private BeginEntityEventHandler m_pBeginEntityEvent = null;
    private EndEntityEventHandler m_pEndEntityEvent = null;
    private EndSheetEventHandler m_pEndSheetEvent = null;

    /// <summary>
    /// Internal constructor, so only code in this assembly can create a publisher.
    /// </summary>
    internal Publisher() { }
    /// <summary>
    /// The public Fire methods for sheet and entity events let callers outside the assembly raise
    /// them; the check skips the call when no handler is subscribed, avoiding a null delegate
    /// invocation.
    /// </summary>
    public void FireBeginSheet(PublishSheetEventArgs e)
    {
      if (m_pBeginSheetEvent != null)
      {
        m_pBeginSheetEvent(this, e);
      }
    }
    public void FireBeginEntity(PublishEntityEventArgs e)
    {
      if (m_pBeginEntityEvent != null)
      {
        m_pBeginEntityEvent(this, e);
      }
    }
    public void FireEndEntity(PublishEntityEventArgs e)
    {
      if (m_pEndEntityEvent != null)
      {
        m_pEndEntityEvent(this, e);
      }
    }
    public void FireEndSheet(PublishSheetEventArgs e)
    {
      if (m_pEndSheetEvent != null)
      {
        m_pEndSheetEvent(this, e);
      }
    }
    /// <summary>
    /// These stage events are raised only from within the assembly; each invokes its handlers in
    /// subscription order with this publisher as sender.
    /// </summary>
    internal void FireAboutToBeginPublishing(AboutToBeginPublishingEventArgs e)
    {
      if (m_pAboutToBeginPublishingEvent != null)
      {
        m_pAboutToBeginPublishingEvent(this, e);
      }
    }
    internal void FireBeginPublishingSheet(BeginPublishingSheetEventArgs e)
    {
      if (m_pBeginPublishingSheetEvent != null)
      {
        m_pBeginPublishingSheetEvent(this, e);
      }
    }
    internal void FireBeginAggregation(BeginAggregationEventArgs e)
    {
      if (m_pBeginAggregationEvent != null)
      {
        m_pBeginAggregationEvent(this, e);
      }
    }
    internal void FireAboutToEndPublishing(PublishEventArgs e)
    {
      if (m_pAboutToEndPublishingEvent != null)
      {
        m_pAboutToEndPublishingEvent(this, e);
      }
    }
    internal void FireEndPublish(PublishEventArgs e)
    {
      if (m_pEndPublishEvent != null)
      {
        m_pEndPublishEvent(this, e);
      }
    }
    public event EndSheetEventHandler EndSheet
    {
      add
      {
        // Only the first subscriber registers reactor event 16, before the delegate is stored;
        // later adds just extend the invocation list. Example: adding A then B calls the register
        // method once.
        if (m_pEndSheetEvent == null)
        {
          addDwfMetadataManagerReactorEvent(16);
        }
        m_pEndSheetEvent += value;
      }
      remove
      {
        // Delegate.Remove returns null once the last handler is gone, which triggers the matching
        // unregister; removing A from A and B leaves B and skips it. If nothing was subscribed,
        // Remove also returns null and the unregister still runs.
        EndSheetEventHandler eventHandler = (EndSheetEventHandler)System.Delegate.Remove(m_pEndSheetEvent, value);
        m_pEndSheetEvent = eventHandler;
        if (eventHandler == null)
        {
          removeDwfMetadataManagerReactorEvent(16);
        }
      }
    }
    public event EndEntityEventHandler EndEntity
    {
      add
      {
        // Same first-add registration as EndSheet, with value 4.
        if (m_pEndEntityEvent == null)
        {
          addDwfMetadataManagerReactorEvent(4);
        }
        m_pEndEntityEvent += value;
      }
      remove
      {
        EndEntityEventHandler eventHandler = (EndEntityEventHandler)System.Delegate.Remove(m_pEndEntityEvent, value);
        m_pEndEntityEvent = eventHandler;
        if (eventHandler == null)
        {
          removeDwfMetadataManagerReactorEvent(4);
        }
      }
    }
    public event BeginEntityEventHandler BeginEntity
    {
      add
      {
        // Same first-add registration, with value 2.
        if (m_pBeginEntityEvent == null)
        {
          addDwfMetadataManagerReactorEvent(2);
        }
        m_pBeginEntityEvent += value;
      }
      remove
      {
        BeginEntityEventHandler eventHandler = (BeginEntityEventHandler)System.Delegate.Remove(m_pBeginEntityEvent, value);
        m_pBeginEntityEvent = eventHandler;
        if (eventHandler == null)
        {
          removeDwfMetadataManagerReactorEvent(2);
        }
      }
    }
    public event BeginSheetEventHandler BeginSheet
    {
      add
      {
        // Same first-add registration, with value 8.
        if (m_pBeginSheetEvent == null)
        {
          addDwfMetadataManagerReactorEvent(8);
        }
        m_pBeginSheetEvent += value;
      }
      remove
      {
        BeginSheetEventHandler eventHandler = (BeginSheetEventHandler)System.Delegate.Remove(m_pBeginSheetEvent, value);
        m_pBeginSheetEvent = eventHandler;
        if (eventHandler == null)
        {
          removeDwfMetadataManagerReactorEvent(8);
        }
      }
    }
    /// <summary>
    /// From here on the events only combine and remove delegates; adding or removing a handler
    /// touches no reactor registration, and removing a handler that was never added leaves the
    /// field unchanged.
    /// </summary>
    public event InitPublishOptionsDialogEventHandler InitPublishOptionsDialog
    {
      add
      {
        m_pInitPublishOptionsDialogEvent += value;
      }
      remove
      {
        m_pInitPublishOptionsDialogEvent -= value;
      }
    }
    public event CancelledOrFailedPublishingEventHandler CancelledOrFailedPublishing
    {
      add
      {
        m_pCancelledOrFailedPublishingEvent += value;
      }
      remove
      {
        m_pCancelledOrFailedPublishingEvent -= value;
      }
    }
    public event EndPublishEventHandler EndPublish
    {
      add
      {
        m_pEndPublishEvent += value;
      }
      remove
      {
        m_pEndPublishEvent -= value;
      }
    }
    public event AboutToMoveFileEventHandler AboutToMoveFile
    {
      add
      {
        m_pAboutToMoveFileEvent += value;
      }
      remove
      {
        m_pAboutToMoveFileEvent -= value;
      }
    }
    public event AboutToEndPublishingEventHandler AboutToEndPublishing
    {
      add
      {
        m_pAboutToEndPublishingEvent += value;
      }
      remove
      {
        m_pAboutToEndPublishingEvent -= value;
      }
    }
    public event BeginAggregationEventHandler BeginAggregation
    {
      add
      {
        m_pBeginAggregationEvent += value;
      }
      remove
      {
        m_pBeginAggregationEvent -= value;
      }
    }
    public event BeginPublishingSheetEventHandler BeginPublishingSheet
    {
      add
      {
        m_pBeginPublishingSheetEvent += value;
      }
      remove
      {
        m_pBeginPublishingSheetEvent -= value;
      }
    }
    public event AboutToBeginPublishingEventHandler AboutToBeginPublishing
    {
      add
      {
        m_pAboutToBeginPublishingEvent += value;
      }
      remove
      {
        m_pAboutToBeginPublishingEvent -= value;
      }
    }
    public event AboutToBeginBackgroundPublishingEventHandler AboutToBeginBackgroundPublishing
    {
      add
      {
        m_pAboutToBeginBackgroundPublishingEvent += value;
      }
      remove
      {
        m_pAboutToBeginBackgroundPublishingEvent -= value;
      }
    }
  }
}
