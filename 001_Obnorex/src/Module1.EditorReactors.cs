/*
 * Provides the static callbacks that native editor reactors, input-point filters and monitors,
 * selection filters and jigs call into, turning raw native pointers into managed prompt options,
 * results and event arguments. Each GcMgInputContextReactor holds, 0x10 bytes from its start, an
 * EditorRoot whose first int stores a GCHandle to the managed Editor. Most Reactor* Begin/End
 * pairs look that Editor up through GetEditor and raise the matching event, Begin with an options
 * object and End with a result object. Every handle root follows the same lifecycle: Alloc creates
 * a handle with a null target, SetEditorRootTarget attaches the Editor, and Free releases the
 * handle and zeroes the slot. Jig callbacks reach their managed objects the same way, through
 * roots 8 bytes into the native object, while many other callbacks have empty bodies or return
 * fixed values.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using NordaRia.EditorInput;
using NordaRia.GraphicsInterface;

unsafe partial class Module1
{
    /// <summary>
    /// ProfileReactorNotify1 through ProfileReactorNotify10 share one signature and all have empty
    /// bodies, so profile manager notifications are accepted and ignored, and the profile name
    /// pointer is never read.
    /// </summary>
    internal static void ProfileReactorNotify1(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify2(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify3(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify4(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify5(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify6(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify7(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify8(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify9(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void ProfileReactorNotify10(GcApProfileManagerReactor* a, char* profileName)
    {
    }

    internal static void InputPointFilterRelease(GcEdInputPointFilter* a)
    {
        // The filter is destroyed through its OdRxObject base, which is why the pointer is cast
        // before the call. InputPointMonitorRelease below does the same for monitors.
        DestructRxObject((OdRxObject*)a);
    }

    internal static void InputPointMonitorRelease(GcEdInputPointMonitor* a)
    {
        DestructRxObject((OdRxObject*)a);
    }

    /// <summary>
    /// Destroys the reactor in the deleting-destructor form. The EditorRoot at offset 0x10 is
    /// always released. The object's own 0x18-byte block is freed only when bit 0 of flags is set,
    /// so flags 1 frees both while flags 0 frees only the handle and leaves the storage to the
    /// caller. The same pointer is returned either way.
    /// </summary>
    internal static void* ReactorDeletingDestructor(GcMgInputContextReactor* a, uint flags)
    {
        FreeEditorRoot((EditorRoot*)((byte*)a + 0x10));
        if ((flags & 1U) != 0)
            @delete((void*)a, 0x18U);
        return (void*)a;
    }

    internal static void ReactorDestructor(GcMgInputContextReactor* a)
    {
        // This is the non-deleting form. It releases only the GCHandle held in the EditorRoot and
        // leaves the reactor's memory alone.
        FreeEditorRoot((EditorRoot*)((byte*)a + 0x10));
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeHandleRootA(HandleRootA* a)
    {
        // The first int of the root holds the handle's IntPtr value. It is rebuilt into a
        // GCHandle, freed, and then the slot is set to 0 so the root no longer refers to the
        // released handle. A second call would read 0, and GCHandle.FromIntPtr does not accept a
        // zero value.
        GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Free();
        *(int*)a = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static HandleRootA* AllocHandleRootA(HandleRootA* a)
    {
        *(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeHandleRootB(HandleRootB* a)
    {
        // This mirrors FreeHandleRootA exactly: it frees the handle stored in the first int, then
        // zeroes the slot.
        GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Free();
        *(int*)a = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static HandleRootB* AllocHandleRootB(HandleRootB* a)
    {
        *(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static EditorRoot* SetEditorRootTarget(EditorRoot* a, Editor editor)
    {
        // The root must already hold a live handle from AllocEditorRoot. This method only
        // retargets that handle and does not allocate one. Setting Target to the Editor is what
        // lets GetEditor resolve it later.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
        handle.Target = editor;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeEditorRoot(EditorRoot* a)
    {
        // Both reactor destructors call this, so after a reactor is destroyed its EditorRoot slot
        // reads 0.
        GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Free();
        *(int*)a = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static EditorRoot* AllocEditorRoot(EditorRoot* a)
    {
        *(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return a;
    }

    /// <summary>
    /// The U1 attribute marshals the bool return as a single byte. Returning false excludes nothing
    /// from object snap, and nestedEntity and gsSelectionMark are not inspected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool MonitorExcludeFromOsnap(GcEdInputPointMonitor* a, OdDbObjectIdArray* nestedEntity, int gsSelectionMark)
    {
        return false;
    }

    internal static Oda.OdResult MonitorInputPoint(GcEdInputPointMonitor* a, bool* appendToTooltipStr,
                               char** additionalTooltipString, OdGiViewportDraw* drawContext, GcApDocument* document,
                               [MarshalAs(UnmanagedType.U1)] bool pointComputed, int history, OdGePoint3d* lastPoint,
                               OdGePoint3d* rawPoint, OdGePoint3d* grippedPoint, OdGePoint3d* cartesianSnappedPoint,
                               OdGePoint3d* osnappedPoint, OdDb.OsnapMask osnapMask, OdOsnapPointRefArr* customOsnapModes,
                               OdDb.OsnapMask osnapOverrides, OdOsnapPointRefArr* customOsnapOverrides, OdDbObjectIdArray* apertureEntities,
                               OdStringArray* nestedApertureEntities, OdGsMarkerArray* gsSelectionMark, OdDbObjectIdArray* keyPointEntities,
                               OdStringArray* nestedKeyPointEntities, OdGsMarkerArray* keyPointGsSelectionMark, OdGeCurve3dPtrArray* alignmentPaths,
                               OdGePoint3d* computedPoint, char* tooltipString)
    {
        // The monitor reads none of its inputs, never writes appendToTooltipStr or
        // additionalTooltipString, and always reports eOk.
        return Oda.OdResult.eOk;
    }

    internal static GcEdInputPointFilter* FilterRevoke(GcEdInputPointFilter* a, GcEdInputPointFilter* revokedFilter)
    {
        // The filter returns itself and does not compare against or use revokedFilter.
        return a;
    }

    internal static Oda.OdResult FilterProcessInputPoint(GcEdInputPointFilter* a, bool* changedPoint, OdGePoint3d* newPoint,
                               bool* displayOsnapGlyph, bool* changedTooltipStr,
                               char** newTooltipString, bool* retry, OdGiViewportDraw* drawContext,
                               GcApDocument* document, [MarshalAs(UnmanagedType.U1)] bool pointComputed, int history,
                               OdGePoint3d* lastPoint, OdGePoint3d* rawPoint, OdGePoint3d* grippedPoint, OdGePoint3d* cartesianSnappedPoint,
                               OdGePoint3d* osnappedPoint, OdDb.OsnapMask osnapMask, OdOsnapPointRefArr* customOsnapModes,
                               OdDb.OsnapMask osnapOverrides, OdOsnapPointRefArr* customOsnapOverrides, OdDbObjectIdArray* pickedEntities,
                               OdStringArray* nestedPickedEntities, OdGsMarkerArray* gsSelectionMark, OdDbObjectIdArray* keyPointEntities,
                               OdStringArray* nestedKeyPointEntities, OdGsMarkerArray* keyPointGsSelectionMark, OdGeCurve3dPtrArray* alignmentPaths,
                               OdGePoint3d* computedPoint, char* tooltipString)
    {
        // The point is left as the caller supplied it: none of the out pointers such as
        // changedPoint, newPoint or retry are written, and the result is always eOk.
        return Oda.OdResult.eOk;
    }

    internal static OdGePoint3d* InitPoint3d(OdGePoint3d* a, double xx, double yy, double zz)
    {
        a->x = xx;
        a->y = yy;
        a->z = zz;
        return a;
    }

    internal static CHcSessionContext* gCurSessionCtx()
    {
        // Prefers the current document context. When there is none (null), it falls back to the
        // document manager context cast to the session context type. gCurDocCtx is evaluated once
        // for the test and again for the return.
        if (gCurDocCtx() == null)
        {
            return (CHcSessionContext*)gDocMgrCtx();
        }
        return (CHcSessionContext*)gCurDocCtx();
    }

    internal static void ReactorBeginGetPoint(GcMgInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
        // The options carry the base point, prompt, init flags and keyword string passed by the
        // native side, and the Editor's PromptingForPoint event is raised with them before input
        // is taken.
        PromptPointOptions ppo = new PromptPointOptions(pointIn, promptString, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForPoint(new PromptPointOptionsEventArgs(ppo));
    }

    internal static void ReactorEndGetPoint(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, OdGePoint3d* pointOut, char** pKeyword)
    {
        // The keyword argument is the int read from the location pKeyword points to, rather than a
        // string. The other End callbacks that take char** pKeyword pass their keyword the same
        // way.
        PromptPointResult ppr = new PromptPointResult(returnStatus, pointOut, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForPoint(new PromptPointResultEventArgs(ppr));
    }

    internal static void ReactorBeginGetAngle(GcMgInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
        // The final false separates a plain angle prompt from an orientation prompt.
        // ReactorBeginGetOrientation passes true but raises the same angle event.
        PromptAngleOptions pao = new PromptAngleOptions(pointIn, promptString, initGetFlags, pKeywords, false);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForAngle(new PromptAngleOptionsEventArgs(pao));
    }

    internal static void ReactorEndGetAngle(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, double* angle, char** pKeyword)
    {
        // The angle is dereferenced here, so angle must point to readable memory even when the
        // status is not normal.
        PromptDoubleResult pir = new PromptDoubleResult(returnStatus, *angle, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForAngle(new PromptDoubleResultEventArgs(pir));
    }

    internal static void ReactorBeginGetDistance(GcMgInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
        // Distance prompts build a PromptDistanceOptions from the same four native arguments as
        // point prompts and raise the distance event.
        PromptDistanceOptions pao = new PromptDistanceOptions(pointIn, promptString, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForDistance(new PromptDistanceOptionsEventArgs(pao));
    }

    internal static void ReactorEndGetDistance(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, double* distance, char** pKeyword)
    {
        // Angle, distance, orientation and real End callbacks all wrap their double in a
        // PromptDoubleResult and differ only in which Editor event they raise.
        PromptDoubleResult pir = new PromptDoubleResult(returnStatus, *distance, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForDistance(new PromptDoubleResultEventArgs(pir));
    }

    internal static void ReactorBeginGetOrientation(GcMgInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
        // Orientation is reported through the angle events. Handlers tell the two apart only by
        // the true flag in the options.
        PromptAngleOptions pao = new PromptAngleOptions(pointIn, promptString, initGetFlags, pKeywords, true);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForAngle(new PromptAngleOptionsEventArgs(pao));
    }

    internal static void ReactorEndGetOrientation(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, double* angle, char** pKeyword)
    {
        // The result side carries no orientation flag, so an orientation result reaches
        // FirePromptedForAngle looking the same as an angle result.
        PromptDoubleResult pir = new PromptDoubleResult(returnStatus, *angle, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForAngle(new PromptDoubleResultEventArgs(pir));
    }

    internal static void ReactorBeginGetCorner(GcMgInputContextReactor* a, OdGePoint3d* firstCorner, char* promptString, int initGetFlags, char* pKeywords)
    {
        // For corner prompts the first corner takes the base-point position in the options, and
        // the second corner arrives later in ReactorEndGetCorner.
        PromptPointOptions ppo = new PromptPointOptions(firstCorner, promptString, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForCorner(new PromptPointOptionsEventArgs(ppo));
    }

    internal static void ReactorEndGetCorner(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, OdGePoint3d* secondCorner, char** pKeyword)
    {
        // The second corner is passed as the result point of an ordinary PromptPointResult, but it
        // is raised through the corner event rather than the point event.
        PromptPointResult ppr = new PromptPointResult(returnStatus, secondCorner, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForCorner(new PromptPointResultEventArgs(ppr));
    }

    /// <summary>
    /// Scale factor prompts raise no Editor event at either Begin or End.
    /// </summary>
    internal static void ReactorBeginGetScaleFactor(GcMgInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void ReactorEndGetScaleFactor(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, double* distance, char** pKeyword)
    {
    }

    internal static void ReactorBeginGetString(GcMgInputContextReactor* a, char* promptString, int initGetFlags)
    {
        // String prompts take no base point and no keywords, only the prompt and the init flags.
        PromptStringOptions s0 = new PromptStringOptions(promptString, initGetFlags);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForString(new PromptStringOptionsEventArgs(s0));
    }

    internal static void ReactorEndGetString(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, char* pString)
    {
        // Only eNormal is rewritten. A normal result with a non-null string becomes eKeyword,
        // while a normal result with a null string stays eNormal. Any other status, such as a
        // cancel, passes through unchanged together with whatever pString holds.
        if (returnStatus == Oda.PromptStatus.eNormal)
            returnStatus = pString == null ? returnStatus : Oda.PromptStatus.eKeyword;
        PromptResult result = new PromptResult(returnStatus, pString);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForString(new PromptStringResultEventArgs(result));
    }

    internal static void ReactorBeginGetKeyword(GcMgInputContextReactor* a, char* promptString, int initGetFlags, char* pKeywords)
    {
        // The keyword list is handed over as the raw native string, and PromptKeywordOptions
        // receives it unparsed.
        PromptKeywordOptions kwopts = new PromptKeywordOptions(promptString, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForKeyword(new PromptKeywordOptionsEventArgs(kwopts));
    }

    internal static void ReactorEndGetKeyword(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, char** pKeyword)
    {
        // A keyword result is built from the int read at pKeyword, not from a string, using the
        // PromptResult overload that takes that int.
        PromptResult result = new PromptResult(returnStatus, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForKeyword(new PromptStringResultEventArgs(result));
    }

    internal static void ReactorBeginGetInteger(GcMgInputContextReactor* a, int* dfault, char* promptString, int initGetFlags, char* pKeywords)
    {
        // dfault points to the default integer and is passed to the options as a pointer, not
        // dereferenced here.
        PromptIntegerOptions iopts = new PromptIntegerOptions(dfault, promptString, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForInteger(new PromptIntegerOptionsEventArgs(iopts));
    }

    internal static void ReactorEndGetInteger(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, int* retValue, char** pKeyword)
    {
        // retValue is dereferenced unconditionally, so it must be valid whatever the status.
        PromptIntegerResult kwres = new PromptIntegerResult(returnStatus, *retValue, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForInteger(new PromptIntegerResultEventArgs(kwres));
    }

    /// <summary>
    /// Colour prompts raise no Editor event, matching the scale factor pair.
    /// </summary>
    internal static void ReactorBeginGetColor(GcMgInputContextReactor* a, int* dfault, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void ReactorEndGetColor(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, int* retValue, char** pKeyword)
    {
    }

    internal static void ReactorBeginGetReal(GcMgInputContextReactor* a, double* dfault, char* promptString, int initGetFlags, char* pKeywords)
    {
        // Real-number prompts use PromptDoubleOptions with the default passed by pointer, in the
        // same way as the integer prompt.
        PromptDoubleOptions dopt = new PromptDoubleOptions(dfault, promptString, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForDouble(new PromptDoubleOptionsEventArgs(dopt));
    }

    internal static void ReactorEndGetReal(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, double* returnValue, char** pKeyword)
    {
        PromptDoubleResult pir = new PromptDoubleResult(returnStatus, *returnValue, *(int*)pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForDouble(new PromptDoubleResultEventArgs(pir));
    }

    internal static void ReactorBeginEntsel(GcMgInputContextReactor* a, char* promptString, int initGetFlags, char* pKeywords)
    {
        // The false flag is passed to the entity options. Nested selection uses a separate options
        // type in ReactorBeginNentsel.
        PromptEntityOptions eopt = new PromptEntityOptions(promptString, initGetFlags, pKeywords, false);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForEntity(new PromptEntityOptionsEventArgs(eopt));
    }

    internal static void ReactorEndEntsel(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectId* entPicked, OdGePoint3d* pickPoint, char* pKeyword)
    {
        // Unlike the char** callbacks, entity selection receives pKeyword as char* and passes the
        // pointer itself to the result.
        PromptEntityResult per = new PromptEntityResult(returnStatus, entPicked, pickPoint, pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForEntity(new PromptEntityResultEventArgs(per));
    }

    internal static void ReactorBeginNentsel(GcMgInputContextReactor* a, char* promptString, int pickFlag, int initGetFlags, char* pKeywords)
    {
        // pickFlag is reduced to 0 or 1: a value of 1 stays 1, and any other value, for example 2
        // or -1, becomes 0.
        PromptNestedEntityOptions peno = new PromptNestedEntityOptions(promptString, pickFlag == 1 ? 1 : 0, initGetFlags, pKeywords);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForNestedEntity(new PromptNestedEntityOptionsEventArgs(peno));
    }

    internal static void ReactorEndNentsel(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectId* entPicked, OdGePoint3d* pickPoint, OdGeMatrix3d* xform,
      resbuf* referenceStack, char* pKeyword)
    {
        // The nested result also carries the transform and the reference stack, which are passed
        // through as native pointers.
        PromptNestedEntityResult pner = new PromptNestedEntityResult(returnStatus, entPicked, pickPoint, xform, referenceStack, pKeyword);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForNestedEntity(new PromptNestedEntityResultEventArgs(pner));
    }

    internal static void ReactorBeginSSGet(GcMgInputContextReactor* a, char* pPrompt, int initGetFlags, char* pKeywords, char* pSSControls,
      OdGePoint3dArray* points, resbuf* entMask)
    {
        // Only the adding message and the keywords are copied into the options, and both are read
        // as null-terminated strings. pSSControls is not used, while points and entMask travel to
        // handlers through the event args rather than the options.
        PromptSelectionOptions selOpt = new PromptSelectionOptions();
        selOpt.MessageForAdding = new String(pPrompt);
        selOpt.Keywords = PromptParser.ParseGlobal(new String(pKeywords));
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptingForSelection(new PromptSelectionOptionsEventArgs(selOpt, points, entMask));
    }

    internal static void ReactorEndSSGet(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectIdArray* ss)
    {
        // The native id array is wrapped in the selection result without being copied here.
        var entsel = new PromptSelectionResult(returnStatus, ss);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptedForSelection(new PromptSelectionResultEventArgs(entsel));
    }

    internal static void ReactorBeginDragSequence(GcMgInputContextReactor* a, char* promptString)
    {
        // The prompt is converted into a managed string before the drag event is raised.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireDragging(new DraggingEventArgs(new String(promptString)));
    }

    internal static void ReactorEndDragSequence(GcMgInputContextReactor* a, Oda.PromptStatus status, OdGePoint3d* pickPoint, OdGeVector3d* vec)
    {
        // The end of a drag reports the status, pick point and vector, all passed on as they
        // arrived.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireDraggingEnded(new DraggingEndedEventArgs(status, pickPoint, vec));
    }

    internal static void ReactorBeginQuiescentState(GcMgInputContextReactor* a)
    {
        // A plain EventArgs is enough here, since entering and leaving the quiescent state carry
        // no data.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireEnteringQuiescentState(new EventArgs());
    }

    internal static void ReactorEndQuiescentState(GcMgInputContextReactor* a)
    {
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireLeavingQuiescentState(new EventArgs());
    }

    internal static void ReactorEntityEnding(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectId* pickedEntity, OdGePoint3d* pickedPoint, GcEdSelectionSetService* service)
    {
        // The entity-ending result is built with a null keyword, because this callback receives
        // none.
        PromptEntityResult per = new PromptEntityResult(returnStatus, pickedEntity, pickedPoint, null);
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptForEntityEnding(new PromptForEntityEndingEventArgs(per, service));
    }

    internal static void ReactorSelectionEnding(GcMgInputContextReactor* a, Oda.PromptStatus returnStatus, int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet)
    {
        // The selection set and service are passed on so that handlers can inspect or change the
        // selection before it completes.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FirePromptForSelectionEnding(new PromptForSelectionEndingEventArgs(returnStatus, ssgetFlags, service, selectionSet));
    }

    internal static void ReactorSelectionAdded(GcMgInputContextReactor* a, int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, OdDbObjectIdArray* subSelectionSet)
    {
        // Both the full selection set and the subentity set reach handlers for additions.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireSelectionAdded(new SelectionAddedEventArgs(ssgetFlags, service, selectionSet, subSelectionSet));
    }

    internal static void ReactorSelectionRemoved(GcMgInputContextReactor* a, int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, OdDbObjectIdArray* subSelectionSet, OdIntArray* removeIndexes, OdInt32Array* removeSubentIndexes)
    {
        // Removal also carries the index arrays that say which entries and subentries are being
        // removed.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireSelectionRemoved(new SelectionRemovedEventArgs(ssgetFlags, service, selectionSet,
            subSelectionSet, removeIndexes, removeSubentIndexes));
    }

    internal static void ReactorRollover(GcMgInputContextReactor* a, OdDbFullSubentPath* subEntityPath, OdDbFullSubentPath* highlightPath)
    {
        // The subentity path and the highlight path are both passed through to the rollover
        // handlers.
        GetEditor((EditorRoot*)((byte*)a + 0x10)).FireRollover(new RolloverEventArgs(subEntityPath, highlightPath));
    }

    [SecuritySafeCritical]
    internal static Editor GetEditor(EditorRoot* a)
    {
        // Casts the handle's target to Editor. If SetEditorRootTarget has not run, the target is
        // null, this returns null, and the caller's Fire call has no Editor to dispatch on.
        return (Editor)GCHandle.FromIntPtr(new IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// The GcEdSSGetFilter and GcEdSSGetFilter2 callbacks in this group have empty bodies and do
    /// not change the selection they are offered.
    /// </summary>
    internal static void SSGetFilter2Rollover(GcEdSSGetFilter2* a, OdDbFullSubentPath* subEntityPath, OdDbFullSubentPath* highlightPath)
    {
    }

    internal static void SSGetFilterEntityEnding(GcEdSSGetFilter* a, Oda.PromptStatus returnStatus, OdDbObjectId* pickedEntity, OdGePoint3d* pickedPoint, GcEdSelectionSetService* service)
    {
    }

    internal static void SSGetFilterSelectionEnding(GcEdSSGetFilter* a, Oda.PromptStatus returnStatus, int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet)
    {
    }

    internal static void SSGetFilterRemove(GcEdSSGetFilter* a, int ssgetFlags, int ssgetMode, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, resbuf* rbPoints,
                           OdIntArray* removeIndexes, OdInt32Array* removeSubentIndexes)
    {
    }

    internal static void SSGetFilterAdd(GcEdSSGetFilter* a, int ssgetFlags, int ssgetMode, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, resbuf* rbPoints)
    {
    }

    internal static void SSGetFilterSubentRemove(GcEdSSGetFilter* a, int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, OdDbObjectIdArray* subSelectionSet,
                           OdIntArray* removeIndexes, OdInt32Array* removeSubentIndexes)
    {
    }

    internal static void SSGetFilterSubentAdd(GcEdSSGetFilter* a, int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, OdDbObjectIdArray* subSelectionSet)
    {
    }

    /// <summary>
    /// The GcEdInputContextReactor callbacks from here on mirror the Reactor* set but have empty
    /// bodies, so they raise no Editor events.
    /// </summary>
    internal static void InputContextEndQuiescentState(GcEdInputContextReactor* a)
    {
    }

    internal static void InputContextBeginQuiescentState(GcEdInputContextReactor* a)
    {
    }

    internal static void InputContextEndDragSequence(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, OdGePoint3d* pickPoint, OdGeVector3d* vec)
    {
    }

    internal static void InputContextBeginDragSequence(GcEdInputContextReactor* a, char* promptString)
    {
    }

    internal static void InputContextEndSSGet(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectIdArray* ss)
    {
    }

    internal static void InputContextBeginSSGet(GcEdInputContextReactor* a, char* pPrompt, int initGetFlags, char* pKeywords, char* pSSControls,
                           OdGePoint3dArray* points, resbuf* entMask)
    {
    }

    internal static void InputContextEndNentsel(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectId entPicked, OdGePoint3d* pickPoint, OdGeMatrix3d* xform,
                           resbuf* referenceStack, char* pKeyword)
    {
    }

    internal static void InputContextBeginNentsel(GcEdInputContextReactor* a, char* promptString, int pickFlag, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndEntsel(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, OdDbObjectId* entPicked, OdGePoint3d* pickPoint, char* pKeyword)
    {
    }

    internal static void InputContextBeginEntsel(GcEdInputContextReactor* a, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetReal(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, double* returnValue, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetReal(GcEdInputContextReactor* a, double* dfault, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetColor(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, int* retValue, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetColor(GcEdInputContextReactor* a, int* dfault, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetInteger(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, int* retValue, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetInteger(GcEdInputContextReactor* a, int* dfault, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetKeyword(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetKeyword(GcEdInputContextReactor* a, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetString(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, char* pString)
    {
    }

    internal static void InputContextBeginGetString(GcEdInputContextReactor* a, char* promptString, int initGetFlags)
    {
    }

    internal static void InputContextEndGetScaleFactor(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, double* distance, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetScaleFactor(GcEdInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetCorner(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, OdGePoint3d* secondCorner, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetCorner(GcEdInputContextReactor* a, OdGePoint3d* firstCorner, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetOrientation(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, double* angle, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetOrientation(GcEdInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetDistance(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, double* distance, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetDistance(GcEdInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetAngle(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, double* angle, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetAngle(GcEdInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void InputContextEndGetPoint(GcEdInputContextReactor* a, Oda.PromptStatus returnStatus, OdGePoint3d* pointOut, char** pKeyword)
    {
    }

    internal static void InputContextBeginGetPoint(GcEdInputContextReactor* a, OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static int AngleToString(double value, int unit, int prec, AngleStringBuffer* buffer)
    {
        // The buffer is treated as 64 chars, so an AngleStringBuffer must provide at least that
        // many. The return value is passed straight through from gcdbAngToS.
        return gcdbAngToS(value, unit, prec, (char*)buffer, 64U);
    }

    internal static int GetInput(InputStringBuffer* buffer)
    {
        // Reads into a buffer of 256 chars, so the InputStringBuffer must be at least that large.
        return gcedGetInput((char*)buffer, 256U);
    }

    internal static GcEdJig.DragStatus JigSampler(GcMgJig* a)
    {
        // The JigRoot sits 8 bytes into the native jig, and each JigRootGetJig call resolves the
        // managed jig again from it.
        GcMgJig* impJig = (GcMgJig*)((byte*)a + 8);
        // The sampler runs before the status is read, since it is what fills in Prompts. Prompts
        // is passed even when it is null.
        JigRootGetJig((JigRoot*)impJig).Sampler(JigRootGetJig((JigRoot*)impJig).Prompts);
        GcEdJig.DragStatus status = GcEdJig.DragStatus.kNoChange;
        // When the jig has no Prompts after sampling, the result defaults to kNoChange. Otherwise
        // the status set by the sampler is returned.
        if (null != JigRootGetJig((JigRoot*)impJig).Prompts)
            status = JigRootGetJig((JigRoot*)impJig).Prompts.DragStatus;
        return status;
    }

    internal static OdDbEntity* JigEntity(GcMgJig* a)
    {
        // No entity is supplied to the native jig; drawing goes through the CJigMEntity callbacks
        // below.
        return null;
    }

    internal static OdGiDrawable* JigDimensionData(GcMgJig* a, double dimScale)
    {
        // No dimension data is returned, and JigSetDimValue accepts any value with eOk.
        return null;
    }

    internal static Oda.OdResult JigSetDimValue(GcMgJig* a, OdDbDimData* dimData, double dimValue)
    {
        return Oda.OdResult.eOk;
    }

    internal static OdRxClass* JigEntityDesc()
    {
        // Descriptor queries and IsA both return the shared static bcw, so after JigEntityRxUninit
        // they return null.
        return bcw;
    }

    internal static OdRxClass* JigEntityIsA(CJigMEntity* a)
    {
        return bcw;
    }

    internal static OdRxObject* JigEntityQueryX(CJigMEntity* a, OdRxClass* protocolClass)
    {
        // QueryX is answered by the shared RxObjectQueryX lookup, with no jig-specific protocol
        // handling.
        return RxObjectQueryX(a, protocolClass);
    }

    internal static void JigEntityRxUninit()
    {
        // The null check makes a second uninit harmless, and clearing bcw after deletion stops
        // Desc and IsA from returning the freed class.
        if (bcw != null)
        {
            deleteOdRxClassDefault(bcw);
            bcw = null;
        }
    }

    internal static int JigEntityWorldDraw(CJigMEntity* a, OdGiWorldDraw* pWd)
    {
        // The managed entity is found through the root 8 bytes into the native object. Its bool
        // WorldDraw result becomes 1 for true and 0 for false, so returning 0 means the native
        // side asks for viewport drawing.
        if (!JigEntityRootGetTarget((JigEntityRoot*)((byte*)a + 8)).WorldDraw(new JigImpWorldDraw(new IntPtr(pWd), false)))
            return 0;
        return 1;
    }

    internal static void JigEntityViewportDraw(CJigMEntity* a, OdGiViewportDraw* pVd)
    {
        // The viewport draw context is wrapped in the same way as the world draw context, and
        // nothing is returned.
        JigEntityRootGetTarget((JigEntityRoot*)((byte*)a + 8)).ViewportDraw(new JigImpViewportDraw(new IntPtr(pVd), false));
    }
}
