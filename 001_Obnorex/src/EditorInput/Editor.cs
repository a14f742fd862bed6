/*
 * Wraps one document's editor: it forwards view, space, regen and command-version calls to
 * Interop, runs prompts by having an options or jig object call its own DoIt or Select, and
 * exposes input events. Each ordinary event keeps a managed delegate list and calls
 * addInputContextEvent with a single-bit flag on every subscription. It calls
 * removeInputContextEvent with that flag only once the list is empty again. The internal Fire
 * methods invoke the current subscribers when called. PointMonitor and PointFilter instead create
 * a native handler on the first subscription, register it with the document's implementation
 * object, and free it once the last handler is gone.
 */
using IntPtr = System.IntPtr;


namespace NordaRia.EditorInput
{
  [Runtime.Wrapper("OdEditor")]
  public sealed partial class Editor : System.MarshalByRefObject
  {
    /// <summary>
    /// Combined invocation list for EnteringQuiescentState; null means no subscribers, and reaching
    /// null again is the only condition under which the remove accessor withdraws the flag.
    /// </summary>
    private System.EventHandler m_pEnteringQuiescentStateEvent;

    /// <summary>
    /// Flag 2 (bit 1). Every event in this class uses its own distinct power of two, from 2 up to
    /// 2147483648, so a new event needs an unused bit. The add accessor calls addInputContextEvent
    /// on each subscription, so two subscribers cause two calls with the same flag. The remove
    /// accessor calls removeInputContextEvent only once.
    /// </summary>
    public event System.EventHandler EnteringQuiescentState
    {
      add
      {
        // Delegate.Combine returns value itself when the list is null and returns the list
        // unchanged when value is null, but the flag call below runs in both cases.
        m_pEnteringQuiescentStateEvent = (System.EventHandler)System.Delegate.Combine(m_pEnteringQuiescentStateEvent, value);
        addInputContextEvent(2L);
      }
      remove
      {
        // The result is stored before the null test, so the test sees exactly what is kept.
        // Removing a handler that was never added leaves the list unchanged, and if the list was
        // already null the flag is still removed.
        System.EventHandler eventHandler = (System.EventHandler)System.Delegate.Remove(m_pEnteringQuiescentStateEvent, value);
        m_pEnteringQuiescentStateEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(2L);
      }
    }
    /// <summary>
    /// Invokes the handlers synchronously on the calling thread, with this editor as sender, and
    /// does nothing when there are no subscribers. If one handler throws, the handlers after it are
    /// skipped and the exception reaches the caller.
    /// </summary>
    internal void FireEnteringQuiescentState(System.EventArgs e)
    {
      if (m_pEnteringQuiescentStateEvent != null)
        m_pEnteringQuiescentStateEvent(this, e);
    }

    private System.EventHandler m_pLeavingQuiescentStateEvent;

    /// <summary>
    /// Flag 4 (bit 2). It is tracked separately from EnteringQuiescentState, so unsubscribing from
    /// one event never withdraws the other event's flag.
    /// </summary>
    public event System.EventHandler LeavingQuiescentState
    {
      add
      {
        m_pLeavingQuiescentStateEvent = (System.EventHandler)System.Delegate.Combine(m_pLeavingQuiescentStateEvent, value);
        addInputContextEvent(4L);
      }
      remove
      {
        System.EventHandler eventHandler = (System.EventHandler)System.Delegate.Remove(m_pLeavingQuiescentStateEvent, value);
        m_pLeavingQuiescentStateEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(4L);
      }
    }
    internal void FireLeavingQuiescentState(System.EventArgs e)
    {
      if (m_pLeavingQuiescentStateEvent != null)
        m_pLeavingQuiescentStateEvent(this, e);
    }

    private PromptPointOptionsEventHandler m_pPromptingForPointEvent;

    /// <summary>
    /// Flag 8 (bit 3). Each prompt kind pairs a Prompting event, which carries the options args,
    /// with a Prompted event, which carries the result args. Each event in a pair has its own bit
    /// and its own list.
    /// </summary>
    public event PromptPointOptionsEventHandler PromptingForPoint
    {
      add
      {
        m_pPromptingForPointEvent = (PromptPointOptionsEventHandler)System.Delegate.Combine(m_pPromptingForPointEvent, value);
        addInputContextEvent(8L);
      }
      remove
      {
        PromptPointOptionsEventHandler eventHandler = (PromptPointOptionsEventHandler)System.Delegate.Remove(m_pPromptingForPointEvent, value);
        m_pPromptingForPointEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(8L);
      }
    }
    /// <summary>
    /// Every handler in the list receives the same args instance, in subscription order.
    /// </summary>
    internal void FirePromptingForPoint(PromptPointOptionsEventArgs e)
    {
      if (m_pPromptingForPointEvent != null)
        m_pPromptingForPointEvent(this, e);
    }

    private PromptPointResultEventHandler m_pPromptedForPointEvent;

    /// <summary>
    /// Flag 16 (bit 4); result-side partner of PromptingForPoint.
    /// </summary>
    public event PromptPointResultEventHandler PromptedForPoint
    {
      add
      {
        m_pPromptedForPointEvent = (PromptPointResultEventHandler)System.Delegate.Combine(m_pPromptedForPointEvent, value);
        addInputContextEvent(16L);
      }
      remove
      {
        PromptPointResultEventHandler eventHandler = (PromptPointResultEventHandler)System.Delegate.Remove(m_pPromptedForPointEvent, value);
        m_pPromptedForPointEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(16L);
      }
    }
    internal void FirePromptedForPoint(PromptPointResultEventArgs e)
    {
      if (m_pPromptedForPointEvent != null)
        m_pPromptedForPointEvent(this, e);
    }

    private PromptPointOptionsEventHandler m_pPromptingForCornerEvent;

    /// <summary>
    /// Flag 32 (bit 5). Corner prompts use the point options handler type, so a handler written for
    /// PromptingForPoint can also be attached here. The two events still keep separate lists and
    /// flags.
    /// </summary>
    public event PromptPointOptionsEventHandler PromptingForCorner
    {
      add
      {
        m_pPromptingForCornerEvent = (PromptPointOptionsEventHandler)System.Delegate.Combine(m_pPromptingForCornerEvent, value);
        addInputContextEvent(32L);
      }
      remove
      {
        PromptPointOptionsEventHandler eventHandler = (PromptPointOptionsEventHandler)System.Delegate.Remove(m_pPromptingForCornerEvent, value);
        m_pPromptingForCornerEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(32L);
      }
    }
    internal void FirePromptingForCorner(PromptPointOptionsEventArgs e)
    {
      if (m_pPromptingForCornerEvent != null)
        m_pPromptingForCornerEvent(this, e);
    }

    private PromptPointResultEventHandler m_pPromptedForCornerEvent;

    /// <summary>
    /// Flag 64 (bit 6); shares PromptPointResultEventHandler with PromptedForPoint.
    /// </summary>
    public event PromptPointResultEventHandler PromptedForCorner
    {
      add
      {
        m_pPromptedForCornerEvent = (PromptPointResultEventHandler)System.Delegate.Combine(m_pPromptedForCornerEvent, value);
        addInputContextEvent(64L);
      }
      remove
      {
        PromptPointResultEventHandler eventHandler = (PromptPointResultEventHandler)System.Delegate.Remove(m_pPromptedForCornerEvent, value);
        m_pPromptedForCornerEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(64L);
      }
    }
    internal void FirePromptedForCorner(PromptPointResultEventArgs e)
    {
      if (m_pPromptedForCornerEvent != null)
        m_pPromptedForCornerEvent(this, e);
    }

    private PromptStringOptionsEventHandler m_pPromptingForStringEvent;

    /// <summary>
    /// Flag 128 (bit 7); string prompt options side.
    /// </summary>
    public event PromptStringOptionsEventHandler PromptingForString
    {
      add
      {
        m_pPromptingForStringEvent = (PromptStringOptionsEventHandler)System.Delegate.Combine(m_pPromptingForStringEvent, value);
        addInputContextEvent(128L);
      }
      remove
      {
        PromptStringOptionsEventHandler eventHandler = (PromptStringOptionsEventHandler)System.Delegate.Remove(m_pPromptingForStringEvent, value);
        m_pPromptingForStringEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(128L);
      }
    }
    internal void FirePromptingForString(PromptStringOptionsEventArgs e)
    {
      if (m_pPromptingForStringEvent != null)
        m_pPromptingForStringEvent(this, e);
    }

    private PromptStringResultEventHandler m_pPromptedForStringEvent;

    /// <summary>
    /// Flag 256 (bit 8); string prompt result side.
    /// </summary>
    public event PromptStringResultEventHandler PromptedForString
    {
      add
      {
        m_pPromptedForStringEvent = (PromptStringResultEventHandler)System.Delegate.Combine(m_pPromptedForStringEvent, value);
        addInputContextEvent(256L);
      }
      remove
      {
        PromptStringResultEventHandler eventHandler = (PromptStringResultEventHandler)System.Delegate.Remove(m_pPromptedForStringEvent, value);
        m_pPromptedForStringEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(256L);
      }
    }
    internal void FirePromptedForString(PromptStringResultEventArgs e)
    {
      if (m_pPromptedForStringEvent != null)
        m_pPromptedForStringEvent(this, e);
    }

    private PromptKeywordOptionsEventHandler m_pPromptingForKeywordEvent;

    /// <summary>
    /// Flag 512 (bit 9); keyword prompt options side.
    /// </summary>
    public event PromptKeywordOptionsEventHandler PromptingForKeyword
    {
      add
      {
        m_pPromptingForKeywordEvent = (PromptKeywordOptionsEventHandler)System.Delegate.Combine(m_pPromptingForKeywordEvent, value);
        addInputContextEvent(512L);
      }
      remove
      {
        PromptKeywordOptionsEventHandler eventHandler = (PromptKeywordOptionsEventHandler)System.Delegate.Remove(m_pPromptingForKeywordEvent, value);
        m_pPromptingForKeywordEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(512L);
      }
    }
    internal void FirePromptingForKeyword(PromptKeywordOptionsEventArgs e)
    {
      if (m_pPromptingForKeywordEvent != null)
        m_pPromptingForKeywordEvent(this, e);
    }

    private PromptStringResultEventHandler m_pPromptedForKeywordEvent;

    /// <summary>
    /// Flag 1024 (bit 10). Keyword results arrive through the string result handler type, the same
    /// type PromptedForString uses.
    /// </summary>
    public event PromptStringResultEventHandler PromptedForKeyword
    {
      add
      {
        m_pPromptedForKeywordEvent = (PromptStringResultEventHandler)System.Delegate.Combine(m_pPromptedForKeywordEvent, value);
        addInputContextEvent(1024L);
      }
      remove
      {
        PromptStringResultEventHandler eventHandler = (PromptStringResultEventHandler)System.Delegate.Remove(m_pPromptedForKeywordEvent, value);
        m_pPromptedForKeywordEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(1024L);
      }
    }
    internal void FirePromptedForKeyword(PromptStringResultEventArgs e)
    {
      if (m_pPromptedForKeywordEvent != null)
        m_pPromptedForKeywordEvent(this, e);
    }

    private PromptIntegerOptionsEventHandler m_pPromptingForIntegerEvent;

    /// <summary>
    /// Flag 2048 (bit 11); integer prompt options side.
    /// </summary>
    public event PromptIntegerOptionsEventHandler PromptingForInteger
    {
      add
      {
        m_pPromptingForIntegerEvent = (PromptIntegerOptionsEventHandler)System.Delegate.Combine(m_pPromptingForIntegerEvent, value);
        addInputContextEvent(2048L);
      }
      remove
      {
        PromptIntegerOptionsEventHandler eventHandler = (PromptIntegerOptionsEventHandler)System.Delegate.Remove(m_pPromptingForIntegerEvent, value);
        m_pPromptingForIntegerEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(2048L);
      }
    }
    internal void FirePromptingForInteger(PromptIntegerOptionsEventArgs e)
    {
      if (m_pPromptingForIntegerEvent != null)
        m_pPromptingForIntegerEvent(this, e);
    }

    private PromptIntegerResultEventHandler m_pPromptedForIntegerEvent;

    /// <summary>
    /// Flag 4096 (bit 12); integer prompt result side.
    /// </summary>
    public event PromptIntegerResultEventHandler PromptedForInteger
    {
      add
      {
        m_pPromptedForIntegerEvent = (PromptIntegerResultEventHandler)System.Delegate.Combine(m_pPromptedForIntegerEvent, value);
        addInputContextEvent(4096L);
      }
      remove
      {
        PromptIntegerResultEventHandler eventHandler = (PromptIntegerResultEventHandler)System.Delegate.Remove(m_pPromptedForIntegerEvent, value);
        m_pPromptedForIntegerEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(4096L);
      }
    }
    internal void FirePromptedForInteger(PromptIntegerResultEventArgs e)
    {
      if (m_pPromptedForIntegerEvent != null)
        m_pPromptedForIntegerEvent(this, e);
    }

    private PromptDoubleOptionsEventHandler m_pPromptingForDoubleEvent;

    /// <summary>
    /// Flag 8192 (bit 13); double prompt options side.
    /// </summary>
    public event PromptDoubleOptionsEventHandler PromptingForDouble
    {
      add
      {
        m_pPromptingForDoubleEvent = (PromptDoubleOptionsEventHandler)System.Delegate.Combine(m_pPromptingForDoubleEvent, value);
        addInputContextEvent(8192L);
      }
      remove
      {
        PromptDoubleOptionsEventHandler eventHandler = (PromptDoubleOptionsEventHandler)System.Delegate.Remove(m_pPromptingForDoubleEvent, value);
        m_pPromptingForDoubleEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(8192L);
      }
    }
    internal void FirePromptingForDouble(PromptDoubleOptionsEventArgs e)
    {
      if (m_pPromptingForDoubleEvent != null)
        m_pPromptingForDoubleEvent(this, e);
    }

    private PromptDoubleResultEventHandler m_pPromptedForDoubleEvent;

    /// <summary>
    /// Flag 16384 (bit 14). PromptDoubleResultEventHandler is shared by this event,
    /// PromptedForDistance and PromptedForAngle, each with its own flag.
    /// </summary>
    public event PromptDoubleResultEventHandler PromptedForDouble
    {
      add
      {
        m_pPromptedForDoubleEvent = (PromptDoubleResultEventHandler)System.Delegate.Combine(m_pPromptedForDoubleEvent, value);
        addInputContextEvent(16384L);
      }
      remove
      {
        PromptDoubleResultEventHandler eventHandler = (PromptDoubleResultEventHandler)System.Delegate.Remove(m_pPromptedForDoubleEvent, value);
        m_pPromptedForDoubleEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(16384L);
      }
    }
    internal void FirePromptedForDouble(PromptDoubleResultEventArgs e)
    {
      if (m_pPromptedForDoubleEvent != null)
        m_pPromptedForDoubleEvent(this, e);
    }

    private PromptDistanceOptionsEventHandler m_pPromptingForDistanceEvent;

    /// <summary>
    /// Flag 32768 (bit 15); distance prompts have their own options handler type.
    /// </summary>
    public event PromptDistanceOptionsEventHandler PromptingForDistance
    {
      add
      {
        m_pPromptingForDistanceEvent = (PromptDistanceOptionsEventHandler)System.Delegate.Combine(m_pPromptingForDistanceEvent, value);
        addInputContextEvent(32768L);
      }
      remove
      {
        PromptDistanceOptionsEventHandler eventHandler = (PromptDistanceOptionsEventHandler)System.Delegate.Remove(m_pPromptingForDistanceEvent, value);
        m_pPromptingForDistanceEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(32768L);
      }
    }
    internal void FirePromptingForDistance(PromptDistanceOptionsEventArgs e)
    {
      if (m_pPromptingForDistanceEvent != null)
        m_pPromptingForDistanceEvent(this, e);
    }

    private PromptDoubleResultEventHandler m_pPromptedForDistanceEvent;

    /// <summary>
    /// Flag 65536 (bit 16). Distance results use the double result handler type.
    /// </summary>
    public event PromptDoubleResultEventHandler PromptedForDistance
    {
      add
      {
        m_pPromptedForDistanceEvent = (PromptDoubleResultEventHandler)System.Delegate.Combine(m_pPromptedForDistanceEvent, value);
        addInputContextEvent(65536L);
      }
      remove
      {
        PromptDoubleResultEventHandler eventHandler = (PromptDoubleResultEventHandler)System.Delegate.Remove(m_pPromptedForDistanceEvent, value);
        m_pPromptedForDistanceEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(65536L);
      }
    }
    internal void FirePromptedForDistance(PromptDoubleResultEventArgs e)
    {
      if (m_pPromptedForDistanceEvent != null)
        m_pPromptedForDistanceEvent(this, e);
    }

    private PromptAngleOptionsEventHandler m_pPromptingForAngleEvent;

    /// <summary>
    /// Flag 131072 (bit 17); angle prompt options side.
    /// </summary>
    public event PromptAngleOptionsEventHandler PromptingForAngle
    {
      add
      {
        m_pPromptingForAngleEvent = (PromptAngleOptionsEventHandler)System.Delegate.Combine(m_pPromptingForAngleEvent, value);
        addInputContextEvent(131072L);
      }
      remove
      {
        PromptAngleOptionsEventHandler eventHandler = (PromptAngleOptionsEventHandler)System.Delegate.Remove(m_pPromptingForAngleEvent, value);
        m_pPromptingForAngleEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(131072L);
      }
    }
    internal void FirePromptingForAngle(PromptAngleOptionsEventArgs e)
    {
      if (m_pPromptingForAngleEvent != null)
        m_pPromptingForAngleEvent(this, e);
    }

    private PromptDoubleResultEventHandler m_pPromptedForAngleEvent;

    /// <summary>
    /// Flag 262144 (bit 18). Angle results also use the double result handler type.
    /// </summary>
    public event PromptDoubleResultEventHandler PromptedForAngle
    {
      add
      {
        m_pPromptedForAngleEvent = (PromptDoubleResultEventHandler)System.Delegate.Combine(m_pPromptedForAngleEvent, value);
        addInputContextEvent(262144L);
      }
      remove
      {
        PromptDoubleResultEventHandler eventHandler = (PromptDoubleResultEventHandler)System.Delegate.Remove(m_pPromptedForAngleEvent, value);
        m_pPromptedForAngleEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(262144L);
      }
    }
    internal void FirePromptedForAngle(PromptDoubleResultEventArgs e)
    {
      if (m_pPromptedForAngleEvent != null)
        m_pPromptedForAngleEvent(this, e);
    }

    private DraggingEventHandler m_pDraggingEvent;

    /// <summary>
    /// Flag 524288 (bit 19); not part of a Prompting/Prompted pair.
    /// </summary>
    public event DraggingEventHandler Dragging
    {
      add
      {
        m_pDraggingEvent = (DraggingEventHandler)System.Delegate.Combine(m_pDraggingEvent, value);
        addInputContextEvent(524288L);
      }
      remove
      {
        DraggingEventHandler eventHandler = (DraggingEventHandler)System.Delegate.Remove(m_pDraggingEvent, value);
        m_pDraggingEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(524288L);
      }
    }
    internal void FireDragging(DraggingEventArgs e)
    {
      if (m_pDraggingEvent != null)
        m_pDraggingEvent(this, e);
    }

    private DraggingEndedEventHandler m_pDraggingEndedEvent;

    /// <summary>
    /// Flag 1048576 (bit 20); separate list and flag from Dragging, so each can be subscribed
    /// alone.
    /// </summary>
    public event DraggingEndedEventHandler DraggingEnded
    {
      add
      {
        m_pDraggingEndedEvent = (DraggingEndedEventHandler)System.Delegate.Combine(m_pDraggingEndedEvent, value);
        addInputContextEvent(1048576L);
      }
      remove
      {
        DraggingEndedEventHandler eventHandler = (DraggingEndedEventHandler)System.Delegate.Remove(m_pDraggingEndedEvent, value);
        m_pDraggingEndedEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(1048576L);
      }
    }
    internal void FireDraggingEnded(DraggingEndedEventArgs e)
    {
      if (m_pDraggingEndedEvent != null)
        m_pDraggingEndedEvent(this, e);
    }

    private PromptEntityOptionsEventHandler m_pPromptingForEntityEvent;

    /// <summary>
    /// Flag 2097152 (bit 21); entity prompt options side.
    /// </summary>
    public event PromptEntityOptionsEventHandler PromptingForEntity
    {
      add
      {
        m_pPromptingForEntityEvent = (PromptEntityOptionsEventHandler)System.Delegate.Combine(m_pPromptingForEntityEvent, value);
        addInputContextEvent(2097152L);
      }
      remove
      {
        PromptEntityOptionsEventHandler eventHandler = (PromptEntityOptionsEventHandler)System.Delegate.Remove(m_pPromptingForEntityEvent, value);
        m_pPromptingForEntityEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(2097152L);
      }
    }
    internal void FirePromptingForEntity(PromptEntityOptionsEventArgs e)
    {
      if (m_pPromptingForEntityEvent != null)
        m_pPromptingForEntityEvent(this, e);
    }

    private PromptEntityResultEventHandler m_pPromptedForEntityEvent;

    /// <summary>
    /// Flag 4194304 (bit 22); entity prompt result side.
    /// </summary>
    public event PromptEntityResultEventHandler PromptedForEntity
    {
      add
      {
        m_pPromptedForEntityEvent = (PromptEntityResultEventHandler)System.Delegate.Combine(m_pPromptedForEntityEvent, value);
        addInputContextEvent(4194304L);
      }
      remove
      {
        PromptEntityResultEventHandler eventHandler = (PromptEntityResultEventHandler)System.Delegate.Remove(m_pPromptedForEntityEvent, value);
        m_pPromptedForEntityEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(4194304L);
      }
    }
    internal void FirePromptedForEntity(PromptEntityResultEventArgs e)
    {
      if (m_pPromptedForEntityEvent != null)
        m_pPromptedForEntityEvent(this, e);
    }

    private PromptNestedEntityOptionsEventHandler m_pPromptingForNestedEntityEvent;

    /// <summary>
    /// Flag 8388608 (bit 23); nested entity prompt options side.
    /// </summary>
    public event PromptNestedEntityOptionsEventHandler PromptingForNestedEntity
    {
      add
      {
        m_pPromptingForNestedEntityEvent = (PromptNestedEntityOptionsEventHandler)System.Delegate.Combine(m_pPromptingForNestedEntityEvent, value);
        addInputContextEvent(8388608L);
      }
      remove
      {
        PromptNestedEntityOptionsEventHandler eventHandler = (PromptNestedEntityOptionsEventHandler)System.Delegate.Remove(m_pPromptingForNestedEntityEvent, value);
        m_pPromptingForNestedEntityEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(8388608L);
      }
    }
    internal void FirePromptingForNestedEntity(PromptNestedEntityOptionsEventArgs e)
    {
      if (m_pPromptingForNestedEntityEvent != null)
        m_pPromptingForNestedEntityEvent(this, e);
    }

    private PromptNestedEntityResultEventHandler m_pPromptedForNestedEntityEvent;

    /// <summary>
    /// Flag 16777216 (bit 24); nested entity prompt result side.
    /// </summary>
    public event PromptNestedEntityResultEventHandler PromptedForNestedEntity
    {
      add
      {
        m_pPromptedForNestedEntityEvent = (PromptNestedEntityResultEventHandler)System.Delegate.Combine(m_pPromptedForNestedEntityEvent, value);
        addInputContextEvent(16777216L);
      }
      remove
      {
        PromptNestedEntityResultEventHandler eventHandler = (PromptNestedEntityResultEventHandler)System.Delegate.Remove(m_pPromptedForNestedEntityEvent, value);
        m_pPromptedForNestedEntityEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(16777216L);
      }
    }
    internal void FirePromptedForNestedEntity(PromptNestedEntityResultEventArgs e)
    {
      if (m_pPromptedForNestedEntityEvent != null)
        m_pPromptedForNestedEntityEvent(this, e);
    }

    private PromptForEntityEndingEventHandler m_pPromptForEntityEndingEvent;

    /// <summary>
    /// Flag 33554432 (bit 25). It has its own handler type rather than one from an options/result
    /// pair.
    /// </summary>
    public event PromptForEntityEndingEventHandler PromptForEntityEnding
    {
      add
      {
        m_pPromptForEntityEndingEvent = (PromptForEntityEndingEventHandler)System.Delegate.Combine(m_pPromptForEntityEndingEvent, value);
        addInputContextEvent(33554432L);
      }
      remove
      {
        PromptForEntityEndingEventHandler eventHandler = (PromptForEntityEndingEventHandler)System.Delegate.Remove(m_pPromptForEntityEndingEvent, value);
        m_pPromptForEntityEndingEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(33554432L);
      }
    }
    internal void FirePromptForEntityEnding(PromptForEntityEndingEventArgs e)
    {
      if (m_pPromptForEntityEndingEvent != null)
        m_pPromptForEntityEndingEvent(this, e);
    }

    private PromptSelectionOptionsEventHandler m_pPromptingForSelectionEvent;

    /// <summary>
    /// Flag 67108864 (bit 26); selection prompt options side.
    /// </summary>
    public event PromptSelectionOptionsEventHandler PromptingForSelection
    {
      add
      {
        m_pPromptingForSelectionEvent = (PromptSelectionOptionsEventHandler)System.Delegate.Combine(m_pPromptingForSelectionEvent, value);
        addInputContextEvent(67108864L);
      }
      remove
      {
        PromptSelectionOptionsEventHandler eventHandler = (PromptSelectionOptionsEventHandler)System.Delegate.Remove(m_pPromptingForSelectionEvent, value);
        m_pPromptingForSelectionEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(67108864L);
      }
    }
    internal void FirePromptingForSelection(PromptSelectionOptionsEventArgs e)
    {
      if (m_pPromptingForSelectionEvent != null)
        m_pPromptingForSelectionEvent(this, e);
    }

    private PromptSelectionResultEventHandler m_pPromptedForSelectionEvent;

    /// <summary>
    /// Flag 134217728 (bit 27); selection prompt result side.
    /// </summary>
    public event PromptSelectionResultEventHandler PromptedForSelection
    {
      add
      {
        m_pPromptedForSelectionEvent = (PromptSelectionResultEventHandler)System.Delegate.Combine(m_pPromptedForSelectionEvent, value);
        addInputContextEvent(134217728L);
      }
      remove
      {
        PromptSelectionResultEventHandler eventHandler = (PromptSelectionResultEventHandler)System.Delegate.Remove(m_pPromptedForSelectionEvent, value);
        m_pPromptedForSelectionEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(134217728L);
      }
    }
    internal void FirePromptedForSelection(PromptSelectionResultEventArgs e)
    {
      if (m_pPromptedForSelectionEvent != null)
        m_pPromptedForSelectionEvent(this, e);
    }

    private PromptForSelectionEndingEventHandler m_pPromptForSelectionEndingEvent;

    /// <summary>
    /// Flag 268435456 (bit 28); selection-side counterpart of PromptForEntityEnding.
    /// </summary>
    public event PromptForSelectionEndingEventHandler PromptForSelectionEnding
    {
      add
      {
        m_pPromptForSelectionEndingEvent = (PromptForSelectionEndingEventHandler)System.Delegate.Combine(m_pPromptForSelectionEndingEvent, value);
        addInputContextEvent(268435456L);
      }
      remove
      {
        PromptForSelectionEndingEventHandler eventHandler = (PromptForSelectionEndingEventHandler)System.Delegate.Remove(m_pPromptForSelectionEndingEvent, value);
        m_pPromptForSelectionEndingEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(268435456L);
      }
    }
    internal void FirePromptForSelectionEnding(PromptForSelectionEndingEventArgs e)
    {
      if (m_pPromptForSelectionEndingEvent != null)
        m_pPromptForSelectionEndingEvent(this, e);
    }

    private SelectionAddedEventHandler m_pSelectionAddedEvent;

    /// <summary>
    /// Flag 536870912 (bit 29); independent of SelectionRemoved.
    /// </summary>
    public event SelectionAddedEventHandler SelectionAdded
    {
      add
      {
        m_pSelectionAddedEvent = (SelectionAddedEventHandler)System.Delegate.Combine(m_pSelectionAddedEvent, value);
        addInputContextEvent(536870912L);
      }
      remove
      {
        SelectionAddedEventHandler eventHandler = (SelectionAddedEventHandler)System.Delegate.Remove(m_pSelectionAddedEvent, value);
        m_pSelectionAddedEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(536870912L);
      }
    }
    internal void FireSelectionAdded(SelectionAddedEventArgs e)
    {
      if (m_pSelectionAddedEvent != null)
        m_pSelectionAddedEvent(this, e);
    }

    private SelectionRemovedEventHandler m_pSelectionRemovedEvent;

    /// <summary>
    /// Flag 1073741824 (bit 30).
    /// </summary>
    public event SelectionRemovedEventHandler SelectionRemoved
    {
      add
      {
        m_pSelectionRemovedEvent = (SelectionRemovedEventHandler)System.Delegate.Combine(m_pSelectionRemovedEvent, value);
        addInputContextEvent(1073741824L);
      }
      remove
      {
        SelectionRemovedEventHandler eventHandler = (SelectionRemovedEventHandler)System.Delegate.Remove(m_pSelectionRemovedEvent, value);
        m_pSelectionRemovedEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(1073741824L);
      }
    }
    internal void FireSelectionRemoved(SelectionRemovedEventArgs e)
    {
      if (m_pSelectionRemovedEvent != null)
        m_pSelectionRemovedEvent(this, e);
    }

    private RolloverEventHandler m_pRolloverEvent;

    /// <summary>
    /// Flag 2147483648 (bit 31), the highest flag used. The literal is one past int.MaxValue, so it
    /// can only be written as a long.
    /// </summary>
    public event RolloverEventHandler Rollover
    {
      add
      {
        m_pRolloverEvent = (RolloverEventHandler)System.Delegate.Combine(m_pRolloverEvent, value);
        addInputContextEvent(2147483648L);
      }
      remove
      {
        RolloverEventHandler eventHandler = (RolloverEventHandler)System.Delegate.Remove(m_pRolloverEvent, value);
        m_pRolloverEvent = eventHandler;
        if (null == eventHandler)
          removeInputContextEvent(2147483648L);
      }
    }
    internal void FireRollover(RolloverEventArgs e)
    {
      if (m_pRolloverEvent != null)
        m_pRolloverEvent(this, e);
    }

    /// <summary>
    /// Unlike the events above, this one keeps no managed delegate field here. Subscribers are
    /// handed to a native handler through Module1, and that handler exists only while it has at
    /// least one subscriber.
    /// </summary>
    public unsafe event PointMonitorEventHandler PointMonitor
    {
      add
      {
        // The handler is created and registered with the document only on the first subscription.
        // Later subscriptions reuse it, so it is registered just once.
        if (mpPointMonitor == null)
        {
          mpPointMonitor = (GcMgPointMonitor*)newInputPointHandler();
          Module1.gcedAddPointMonitor(mApDoc.GetImpObj(), mpPointMonitor);
        }
        // Every subscriber, including the first, is attached through PointMonitorAddHandler after
        // the handler is known to exist.
        Module1.PointMonitorAddHandler(mpPointMonitor, value);
      }
      remove
      {
        // With no handler in place, removing is a no-op, so an unsubscribe before any subscribe is
        // ignored.
        if (mpPointMonitor == null)
          return;
        Module1.PointMonitorRemoveHandler(mpPointMonitor, value);
        // Once the last handler leaves, the handler is unregistered from the document before its
        // memory is freed; freeing first would leave the document holding a freed pointer. Nulling
        // the field afterwards makes the next add allocate and register a fresh handler.
        if (Module1.PointMonitorHasNoHandlers(mpPointMonitor))
        {
          Module1.gcedRemovePointMonitor(mApDoc.GetImpObj(), mpPointMonitor);
          freeInputPointHandler((byte*)mpPointMonitor);
          mpPointMonitor = null;
        }
      }
    }

    /// <summary>
    /// Follows the same create-on-first-add and free-on-last-remove lifecycle as PointMonitor, but
    /// with its own field. Monitor and filter subscriptions therefore never share an allocation,
    /// though both come from newInputPointHandler.
    /// </summary>
    public unsafe event PointFilterEventHandler PointFilter
    {
      add
      {
        if (mpPointFilter == null)
        {
          mpPointFilter = (GcMgPointFilter*)newInputPointHandler();
          Module1.gcedAddPointFilter(mApDoc.GetImpObj(), mpPointFilter);
        }
        Module1.PointFilterAddHandler(mpPointFilter, value);
      }
      remove
      {
        if (mpPointFilter == null)
          return;
        Module1.PointFilterRemoveHandler(mpPointFilter, value);
        if (Module1.PointFilterHasNoHandlers(mpPointFilter))
        {
          Module1.gcedRemovePointFilter(mApDoc.GetImpObj(), mpPointFilter);
          freeInputPointHandler((byte*)mpPointFilter);
          mpPointFilter = null;
        }
      }
    }

    /// <summary>
    /// Internal, so only code in this assembly, or one it grants access, can create an editor for a
    /// document. The pointers start null, which the PointMonitor and PointFilter accessors read as
    /// meaning no native handler exists yet.
    /// </summary>
    internal unsafe Editor(NordaRia.ApplicationServices.Document doc)
    {
      mApDoc = doc;
      mpPointFilter = null;
      mpPointMonitor = null;
      mpContextReactor = null;
    }

    /// <summary>
    /// Document whose implementation object receives the point monitor and point filter
    /// registrations.
    /// </summary>
    private NordaRia.ApplicationServices.Document mApDoc;

    /// <summary>
    /// Null until the first PointFilter subscription, and null again after the last one is removed.
    /// </summary>
    private unsafe GcMgPointFilter* mpPointFilter;

    /// <summary>
    /// Null until the first PointMonitor subscription, and null again after the last one is
    /// removed.
    /// </summary>
    private unsafe GcMgPointMonitor* mpPointMonitor;

    private unsafe GcMgInputContextReactor* mpContextReactor;

    /// <summary>
    /// Passes the point's X and Y separately and returns the native result unchanged.
    /// </summary>
    public int GetViewportNumber(System.Drawing.Point point)
    {
      return Interop.gcedGetWinNum(point.X, point.Y);
    }

    /// <summary>
    /// Neither space switch keeps any managed state; each is a single Interop call.
    /// </summary>
    public void SwitchToModelSpace()
    {
      Interop.gcedMspace();
    }

    public void SwitchToPaperSpace()
    {
      Interop.gcedPspace();
    }

    /// <summary>
    /// Converts the native pointer to IntPtr and asks DisposableWrapper.Create for a
    /// ViewTableRecord around it. The cast throws InvalidCastException if Create returns a
    /// different type.
    /// </summary>
    public unsafe NordaRia.DatabaseServices.ViewTableRecord GetCurrentView()
    {
      return (NordaRia.DatabaseServices.ViewTableRecord)NordaRia.Runtime.DisposableWrapper.Create(typeof(NordaRia.DatabaseServices.ViewTableRecord), (IntPtr)Interop.gcedGetCurrentView(), true);
    }

    public void Regen()
    {
      Interop.gcedPostRegenAll();
    }

    public unsafe void UpdateScreen()
    {
      Interop.gcedRedraw(null, 1);
    }

    public void UpdateTiledViewportsInDatabase()
    {
      Interop.gcedVports2VportTableRecords();
    }

    public void UpdateTiledViewportsFromDatabase()
    {
      Interop.gcedVportTableRecords2Vports();
    }

    /// <summary>
    /// The int is cast to byte, which in an unchecked context keeps only the low 8 bits; for
    /// example, 257 reaches the native call as 1 and 256 as 0.
    /// </summary>
    public int InitCommandVersion(int nVersion)
    {
      return Interop.gcedInitCommandVersion((byte)nVersion);
    }

    /// <summary>
    /// Returns the native value as an int; no byte narrowing happens on this side.
    /// </summary>
    public int GetCommandVersion()
    {
      return Interop.gcedGetCommandVersion();
    }

    public void PostCommandPrompt()
    {
      Interop.gcedPostCommandPrompt();
    }

    /// <summary>
    /// GetPoint, GetCorner, GetString, GetKeywords, GetInteger, GetDouble, GetDistance and GetAngle
    /// all route through here. The options object's own DoIt decides how the prompt runs and which
    /// result subclass comes back.
    /// </summary>
    public PromptResult DoPrompt(PromptOptions opt)
    {
      return opt.DoIt();
    }


    /// <summary>
    /// The cast requires the point options' DoIt to return a PromptPointResult; any other result
    /// type throws InvalidCastException here.
    /// </summary>
    public PromptPointResult GetPoint(PromptPointOptions options)
    {
      return (PromptPointResult)DoPrompt(options);
    }
    /// <summary>
    /// Builds options that hold only the message, so every other setting keeps the
    /// PromptPointOptions constructor's value.
    /// </summary>
    public PromptPointResult GetPoint(string message)
    {
      return GetPoint(new PromptPointOptions(message));
    }


    /// <summary>
    /// Corner prompts take their own options type but yield the same PromptPointResult as GetPoint.
    /// </summary>
    public PromptPointResult GetCorner(PromptCornerOptions options)
    {
      return (PromptPointResult)DoPrompt(options);
    }
    /// <summary>
    /// The base point goes into the options together with the message.
    /// </summary>
    public PromptPointResult GetCorner(string message, NordaRia.Geometry.Point3d basePoint)
    {
      return GetCorner(new PromptCornerOptions(message, basePoint));
    }


    /// <summary>
    /// String and keyword prompts return the base PromptResult as is, with no cast.
    /// </summary>
    public PromptResult GetString(PromptStringOptions options)
    {
      return DoPrompt(options);
    }
    public PromptResult GetString(string message)
    {
      return GetString(new PromptStringOptions(message));
    }


    public PromptResult GetKeywords(PromptKeywordOptions options)
    {
      return DoPrompt(options);
    }

    /// <summary>
    /// Example: GetKeywords("Pick", "Yes", "No") adds Yes and then No to the options' Keywords
    /// before prompting. With only a message, the array is empty and no keywords are added. An
    /// explicit null array throws at Length.
    /// </summary>
    public PromptResult GetKeywords(string message, params string[] globalKeywords)
    {
      PromptKeywordOptions promptOptions;
      promptOptions = new PromptKeywordOptions(message);
      for (int i = 0; i < globalKeywords.Length; i++)
      {
        promptOptions.Keywords.Add(globalKeywords[i]);
      }
      return GetKeywords(promptOptions);
    }


    public PromptIntegerResult GetInteger(PromptIntegerOptions options)
    {
      return (PromptIntegerResult)DoPrompt(options);
    }
    public PromptIntegerResult GetInteger(string message)
    {
      return GetInteger(new PromptIntegerOptions(message));
    }


    public PromptDoubleResult GetDouble(PromptDoubleOptions options)
    {
      return (PromptDoubleResult)DoPrompt(options);
    }
    public PromptDoubleResult GetDouble(string message)
    {
      return GetDouble(new PromptDoubleOptions(message));
    }


    /// <summary>
    /// Distance results share the PromptDoubleResult type with GetDouble and GetAngle, so only the
    /// method called tells them apart.
    /// </summary>
    public PromptDoubleResult GetDistance(PromptDistanceOptions options)
    {
      return (PromptDoubleResult)DoPrompt(options);
    }
    public PromptDoubleResult GetDistance(string message)
    {
      return GetDistance(new PromptDistanceOptions(message));
    }


    public PromptDoubleResult GetAngle(PromptAngleOptions options)
    {
      return (PromptDoubleResult)DoPrompt(options);
    }
    public PromptDoubleResult GetAngle(string message)
    {
      return GetAngle(new PromptAngleOptions(message));
    }


    /// <summary>
    /// Skips DoPrompt; the jig runs itself, and its PromptResult is returned without a cast.
    /// </summary>
    public PromptResult Drag(Jig jig)
    {
      return jig.DoIt();
    }
    /// <summary>
    /// Packs the selection, message and callback into PromptDragOptions and forwards them to the
    /// options overload, which casts the result to PromptPointResult.
    /// </summary>
    public PromptPointResult Drag(SelectionSet selection, string message, DragCallback callback)
    {
      PromptDragOptions options = new PromptDragOptions(selection, message, callback);
      return Drag(options);
    }

    public PromptPointResult Drag(PromptDragOptions options)
    {
      return (PromptPointResult)options.DoIt();
    }


    /// <summary>
    /// Each StartUserInteraction overload passes this editor and the given window object to a new
    /// EditorUserInteraction. The editor keeps no reference to the returned object.
    /// </summary>
    public EditorUserInteraction StartUserInteraction(System.Windows.Forms.Control modalForm)
    {
      return new EditorUserInteraction(this, modalForm);
    }

    /// <summary>
    /// The raw handle is passed through as given; a zero handle is not checked here.
    /// </summary>
    public EditorUserInteraction StartUserInteraction(IntPtr hwnd)
    {
      return new EditorUserInteraction(this, hwnd);
    }

    public EditorUserInteraction StartUserInteraction(System.Windows.Window window)
    {
      return new EditorUserInteraction(this, window);
    }


    /// <summary>
    /// File-name prompts call DoIt on their options directly, and DoIt already returns
    /// PromptFileNameResult, so no cast is needed.
    /// </summary>
    public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
    {
      return options.DoIt();
    }
    /// <summary>
    /// Options built from the message alone; every other setting keeps its constructor value.
    /// </summary>
    public PromptFileNameResult GetFileNameForOpen(string message)
    {
      PromptOpenFileOptions options = new PromptOpenFileOptions(message);
      return GetFileNameForOpen(options);
    }


    public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
    {
      return options.DoIt();
    }
    /// <summary>
    /// Same pattern as the open-file overload, using save-file options.
    /// </summary>
    public PromptFileNameResult GetFileNameForSave(string message)
    {
      PromptSaveFileOptions options = new PromptSaveFileOptions(message);
      return GetFileNameForSave(options);
    }


    /// <summary>
    /// Converts the id array with SelectionSet.FromObjectIds and passes the set to the SelectionSet
    /// overload, so both entry points end in the same call.
    /// </summary>
    public void SetImpliedSelection(NordaRia.DatabaseServices.ObjectId[] selectedObjects)
    {
      SelectionSet sset = SelectionSet.FromObjectIds(selectedObjects);
      SetImpliedSelection(sset);
    }


    /// <summary>
    /// Calls options.DoIt directly rather than DoPrompt. The cast to PromptEntityResult throws if
    /// DoIt returns another type.
    /// </summary>
    public PromptEntityResult GetEntity(PromptEntityOptions options)
    {
      return (PromptEntityResult)options.DoIt();
    }
    public PromptEntityResult GetEntity(string message)
    {
      PromptEntityOptions options = new PromptEntityOptions(message);
      return GetEntity(options);
    }


    /// <summary>
    /// Same direct DoIt pattern as GetEntity, but with a cast to PromptNestedEntityResult.
    /// </summary>
    public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
    {
      return (PromptNestedEntityResult)options.DoIt();
    }
    public PromptNestedEntityResult GetNestedEntity(string message)
    {
      PromptNestedEntityOptions options = new PromptNestedEntityOptions(message);
      return GetNestedEntity(options);
    }


    /// <summary>
    /// Builds fresh PromptSelectionOptions on each call, so settings from an earlier selection
    /// never carry over. The filter is passed to Select unchanged and may be null.
    /// </summary>
    public PromptSelectionResult GetSelection(SelectionFilter filter)
    {
      PromptSelectionOptions options = new PromptSelectionOptions();
      return options.Select(filter);
    }
    /// <summary>
    /// The no-filter form passes null to Select.
    /// </summary>
    public PromptSelectionResult GetSelection()
    {
      PromptSelectionOptions options = new PromptSelectionOptions();
      return options.Select(null);
    }


    /// <summary>
    /// These two overloads reuse the caller's options object, so any state Select leaves on it is
    /// visible to the caller afterwards.
    /// </summary>
    public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
    {
      return options.Select(filter);
    }
    public PromptSelectionResult GetSelection(PromptSelectionOptions options)
    {
      return options.Select(null);
    }


    /// <summary>
    /// Always passes false as the fourth argument.
    /// </summary>
    public PromptSelectionResult SelectCrossingWindow(NordaRia.Geometry.Point3d pt1, NordaRia.Geometry.Point3d pt2, SelectionFilter filter)
    {
      return SelectCrossingWindow(pt1, pt2, filter, false);
    }
    /// <summary>
    /// Chains through the three-argument overload, so both the null filter and false apply.
    /// </summary>
    public PromptSelectionResult SelectCrossingWindow(NordaRia.Geometry.Point3d pt1, NordaRia.Geometry.Point3d pt2)
    {
      return SelectCrossingWindow(pt1, pt2, null);
    }


    /// <summary>
    /// This and the following two-argument selection helpers each pass a null filter to their full
    /// overload.
    /// </summary>
    public PromptSelectionResult SelectCrossingPolygon(NordaRia.Geometry.Point3dCollection polygon)
    {
      return SelectCrossingPolygon(polygon, null);
    }


    public PromptSelectionResult SelectFence(NordaRia.Geometry.Point3dCollection fence)
    {
      return SelectFence(fence, null);
    }


    /// <summary>
    /// The window form takes two corner points, while the polygon and fence forms take a point
    /// collection.
    /// </summary>
    public PromptSelectionResult SelectWindow(NordaRia.Geometry.Point3d pt1, NordaRia.Geometry.Point3d pt2)
    {
      return SelectWindow(pt1, pt2, null);
    }


    public PromptSelectionResult SelectWindowPolygon(NordaRia.Geometry.Point3dCollection polygon)
    {
      return SelectWindowPolygon(polygon, null);
    }


    /// <summary>
    /// The status from the native call is handed to Runtime.Interop.Check rather than returned, so
    /// the method reports nothing beyond what Check does with it.
    /// </summary>
    public unsafe void ApplyCurDwgLayerTableChanges()
    {
      NordaRia.Runtime.Interop.Check(Interop.applyCurDwgLayerTableChanges());
    }


    public bool MouseHasMoved
    {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get 
      {
        return false;
      }
    }

    public bool IsDragging
    {
      // U1 marshals the returned bool as a single byte.
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get
      {
        // Any non-zero native value counts as dragging; for example, 1 and 2 both give true, and
        // only 0 gives false.
        return 0 != Interop.gcedIsDragging();
      }
    }


    /// <summary>
    /// Returns the document the editor was constructed with.
    /// </summary>
    public NordaRia.ApplicationServices.Document Document
    {
      get
      {
        return mApDoc;
      }
    }
  }
}
