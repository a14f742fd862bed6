/*
 * Bridges managed jigs, point filters and point monitors to native objects, and implements the
 * element work of several reference-counted native arrays. A managed object reachable from native
 * memory is held through a GCHandle, stored as an int in a root slot. The Assign helpers allocate
 * that handle, the GetTarget and Invoker helpers read it back, and the Free helpers release it and
 * zero the slot. A native array is a single pointer to its first element, with a 16-byte header
 * just before it: the reference count at offset 0, the grow step at 4, another int at 8 and the
 * used count at 12. The CopyBuffer methods size and fill a replacement block and swap it in, while
 * the Construct, Copy, Move and Destroy helpers walk elements at fixed strides.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Runtime;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns 1 on every call, whatever state the draw jig is in.
    /// </summary>
    internal static int DrawJigUpdate(GcMgDrawJig* a)
    {
        return 1;
    }
    internal static OdDbEntity* DrawJigEntity(GcMgDrawJig* a)
    {
        // Reads the entity pointer stored at byte offset 12 of the native draw jig, with no check
        // for a zero field.
        return *((OdDbEntity**)((byte*)a + 12));
    }
    internal static int EntityJigUpdate(GcMgEntityJig* a)
    {
        int return_value;
        // The jig's handle slot is at byte offset 8. Its target is cast to EntityJig, and the bool
        // from Update becomes 1 for true and 0 for false.
        if (!((EntityJig)JigRootGetTarget((JigRoot*)((byte*)a + 8))).Update())
        {
            return_value = 0;
        }
        else
        {
            return_value = 1;
        }
        return return_value;
    }
    internal static OdDbEntity* EntityJigEntity(GcMgEntityJig* a)
    {
        // Offset 12 holds a GCHandle stored as an int, and the pointer returned is its
        // DisposableWrapper target's UnmanagedObject. A zero slot makes FromIntPtr throw, and a
        // target of another type fails the cast.
        return (OdDbEntity*)((DisposableWrapper)GCHandle.FromIntPtr(new IntPtr(*((int*)((byte*)a + 12)))).Target).UnmanagedObject.ToPointer();
    }
    [System.Security.SecuritySafeCritical]
    internal static DrawJig DrawJigRootGetTarget(DrawJigRoot* a)
    {
        // Turns the int in the root's first four bytes back into a GCHandle and casts its target.
        // The slot must hold a live handle from DrawJigRootAssign, because FromIntPtr throws on
        // zero.
        return (DrawJig)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void DrawJigRootFree(DrawJigRoot* a)
    {
        // Freeing the handle lets the jig be collected, and zeroing the slot marks the root empty.
        // A second Free on the zeroed slot throws at FromIntPtr.
        GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Free();
        *((int*)a) = 0;
    }
    /// <summary>
    /// Allocates a normal GCHandle, which keeps t alive until DrawJigRootFree, and stores the int
    /// from ToInt32. A handle already in the slot is overwritten, so each Assign needs a matching
    /// Free before the slot is reused or dropped.
    /// </summary>
    internal static DrawJigRoot* DrawJigRootAssign(DrawJigRoot* a, DrawJig t)
    {
        *((int*)a) = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
        return a;
    }
    [System.Security.SecuritySafeCritical]
    internal static Entity EntityRootGetTarget(EntityRoot* a)
    {
        // Uses the same slot layout as the draw jig root: the int at offset 0 is a GCHandle whose
        // target is cast to Entity.
        return (Entity)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EntityRootFree(EntityRoot* a)
    {
        // Releases the handle and clears the slot, undoing one EntityRootAssign.
        GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Free();
        *((int*)a) = 0;
    }
    /// <summary>
    /// Allocates a new handle on every call, so it pairs one to one with EntityRootFree.
    /// </summary>
    internal static EntityRoot* EntityRootAssign(EntityRoot* a, Entity t)
    {
        *((int*)a) = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
        return a;
    }
    [System.Security.SecuritySafeCritical]
    internal static Jig JigRootDereference(JigRoot* a)
    {
        // Computes exactly what JigRootGetTarget does: the stored int becomes a GCHandle whose
        // target is cast to Jig.
        return (Jig)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static Jig JigRootGetTarget(JigRoot* a)
    {
        return (Jig)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void JigRootFree(JigRoot* a)
    {
        // Releases the handle from JigRootAssign and zeroes the slot, so the jig can be collected.
        GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Free();
        *((int*)a) = 0;
    }
    /// <summary>
    /// Allocates a fresh GCHandle for t; any handle already in the slot is not freed here.
    /// </summary>
    internal static JigRoot* JigRootAssign(JigRoot* a, Jig t)
    {
        *((int*)a) = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
        return a;
    }
    internal static int DrawableRolloverHit(OdGiDrawable* a, uint nSubentId, uint nMouseFlags, int bReset)
    {
        // Returns 0 for every subentity id, mouse flag and reset value, so no rollover hit is
        // reported.
        return 0;
    }
    internal static OdGiDrawable.DrawableType DrawableGetType(OdGiDrawable* a)
    {
        // Reports kGeometry for every drawable passed in.
        return OdGiDrawable.DrawableType.kGeometry;
    }

    internal static Oda.OdResult PointFilterProcessInput(GcMgPointFilter* a, GcEdInputPoint* input, GcEdInputPointFilterResult* output)
    {
        // In the filter object, the handler slot is at byte offset 8 and the editor slot is at
        // offset 4, and both hold GCHandles.
        PointFilterHandlerRoot* handlerRoot = (PointFilterHandlerRoot*)((byte*)a + 8);
        // A null delegate means no one is subscribed, so no event args are built and the output
        // structure is left alone.
        if (PointFilterHandlerRootGetTarget(handlerRoot) != null)
        {
            // The args receive the raw input, output and filter pointers exactly as passed in.
            PointFilterEventArgs e = new PointFilterEventArgs(input, output, a);
            // Invoker reads the same slot as GetTarget, so the delegate tested above is the one
            // called, with the editor from offset 4 as sender.
            PointFilterHandlerRootInvoker(handlerRoot)(EditorRootGetTarget((EditorRoot*)((byte*)a + 4)), e);
        }
        // Returns eOk whether or not any handler ran.
        return Oda.OdResult.eOk;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PointFilterHasNoHandlers(GcMgPointFilter* a)
    {
        // True when the slot's target is null, which is also the state after Delegate.Remove takes
        // out the last handler.
        return PointFilterHandlerRootGetTarget((PointFilterHandlerRoot*)((byte*)a + 8)) == null;
    }
    internal static void PointFilterAddHandler(GcMgPointFilter* a, PointFilterEventHandler evt)
    {
        // Delegate.Combine treats a null current list as empty, so the first handler becomes the
        // whole list. The result goes back into the existing handle rather than a new one.
        PointFilterHandlerRootAssign((PointFilterHandlerRoot*)((byte*)a + 8), (PointFilterEventHandler)Delegate.Combine(PointFilterHandlerRootGetTarget((PointFilterHandlerRoot*)((byte*)a + 8)), evt));
    }
    internal static void PointFilterRemoveHandler(GcMgPointFilter* a, PointFilterEventHandler evt)
    {
        // Delegate.Remove drops the last matching occurrence of evt. Removing the only handler
        // leaves null, and removing one never added changes nothing.
        PointFilterHandlerRootAssign((PointFilterHandlerRoot*)((byte*)a + 8), (PointFilterEventHandler)Delegate.Remove(PointFilterHandlerRootGetTarget((PointFilterHandlerRoot*)((byte*)a + 8)), evt));
    }

    internal static Oda.OdResult PointMonitorMonitorInput(GcMgPointMonitor* a, GcEdInputPoint* input, GcEdInputPointMonitorResult* output)
    {
        // Follows the same flow as PointFilterProcessInput: the handler slot is at offset 8 and
        // the editor slot at offset 4.
        PointMonitorHandlerRoot* handlerRoot = (PointMonitorHandlerRoot*)((byte*)a + 8);
        // With no subscriber the monitor result is left untouched and eOk is still returned.
        if (PointMonitorHandlerRootGetTarget(handlerRoot) != null)
        {
            PointMonitorEventArgs e = new PointMonitorEventArgs(input, output, a);
            // Each subscriber gets the editor as sender and args built from the native input and
            // output pointers.
            PointMonitorHandlerRootInvoker(handlerRoot)(EditorRootGetTarget((EditorRoot*)((byte*)a + 4)), e);
        }
        return Oda.OdResult.eOk;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PointMonitorHasNoHandlers(GcMgPointMonitor* a)
    {
        // Tests the handler slot at offset 8 for a null target.
        return PointMonitorHandlerRootGetTarget((PointMonitorHandlerRoot*)((byte*)a + 8)) == null;
    }
    internal static void PointMonitorAddHandler(GcMgPointMonitor* a, PointMonitorEventHandler evt)
    {
        // Combining with a null list yields evt alone, and the existing handle's target is
        // replaced.
        PointMonitorHandlerRootAssign((PointMonitorHandlerRoot*)((byte*)a + 8), (PointMonitorEventHandler)Delegate.Combine(PointMonitorHandlerRootGetTarget((PointMonitorHandlerRoot*)((byte*)a + 8)), evt));
    }
    internal static void PointMonitorRemoveHandler(GcMgPointMonitor* a, PointMonitorEventHandler evt)
    {
        // Removing the last handler leaves a null target, which PointMonitorHasNoHandlers then
        // reports.
        PointMonitorHandlerRootAssign((PointMonitorHandlerRoot*)((byte*)a + 8), (PointMonitorEventHandler)Delegate.Remove(PointMonitorHandlerRootGetTarget((PointMonitorHandlerRoot*)((byte*)a + 8)), evt));
    }
    [System.Security.SecuritySafeCritical]
    internal static PointMonitorEventHandler PointMonitorHandlerRootInvoker(PointMonitorHandlerRoot* a)
    {
        // Reads the same slot as PointMonitorHandlerRootGetTarget, so both return the same
        // delegate.
        return (PointMonitorEventHandler)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static PointMonitorEventHandler PointMonitorHandlerRootGetTarget(PointMonitorHandlerRoot* a)
    {
        return (PointMonitorEventHandler)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static PointMonitorHandlerRoot* PointMonitorHandlerRootAssign(PointMonitorHandlerRoot* a, PointMonitorEventHandler t)
    {
        // Unlike the jig roots, a handler root reuses its handle. The slot must already hold an
        // allocated GCHandle, whose Target is replaced in place with no allocation or free.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*((int*)a)));
        handle.Target = t;
        return a;
    }
    [System.Security.SecuritySafeCritical]
    internal static PointFilterEventHandler PointFilterHandlerRootInvoker(PointFilterHandlerRoot* a)
    {
        // Reads the same slot and cast as PointFilterHandlerRootGetTarget.
        return (PointFilterEventHandler)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static PointFilterEventHandler PointFilterHandlerRootGetTarget(PointFilterHandlerRoot* a)
    {
        return (PointFilterEventHandler)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static PointFilterHandlerRoot* PointFilterHandlerRootAssign(PointFilterHandlerRoot* a, PointFilterEventHandler t)
    {
        // The slot must already hold a handle, and only its Target changes, so a null t leaves the
        // handle allocated but empty.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*((int*)a)));
        handle.Target = t;
        return a;
    }
    [System.Security.SecuritySafeCritical]
    internal static Editor EditorRootGetTarget(EditorRoot* a)
    {
        // The editor slot is read on each event rather than cached.
        return (Editor)GCHandle.FromIntPtr(new IntPtr(*((int*)a))).Target;
    }

    internal static void ObjectIdArrayArrayDestroy(OdDbObjectIdArrayArray* a)
    {
        // Steps back 16 bytes from the data pointer to reach the header, then hands that buffer to
        // the release helper.
        ObjectIdArrayArrayBufferRelease((OdDbObjectIdArrayArray.Buffer*)(*((byte**)a) - 16));
    }
    internal static OdDbObjectIdArray* ObjectIdArrayArrayAt(OdDbObjectIdArrayArray* a, int index)
    {
        // CopyIfReferenced runs first and may replace the buffer, so the address is computed
        // afterwards from the current data pointer.
        ObjectIdArrayArrayCopyIfReferenced(a);
        // Elements are 4 bytes apart, so index 3 lands at data + 12. The index is not
        // range-checked.
        return (OdDbObjectIdArray*)(*((byte**)a) + index * 4);
    }
    internal static void CurveArrayDestroy(OdGeCurve3dArray* a)
    {
        CurveArrayBufferRelease((OdGeCurve3dArray.Buffer*)(*((byte**)a) - 16));
    }
    internal static OdGeCurve3d** CurveArrayGetPtrAt(OdGeCurve3dArray* a, int arrayIndex)
    {
        // Does not call CopyIfReferenced, so the address points into whatever buffer is current,
        // shared or not.
        return (OdGeCurve3d**)(*((byte**)a) + arrayIndex * 4);
    }
    internal static OdGeCurve3d** CurveArrayAt(OdGeCurve3dArray* a, int index)
    {
        // The possible buffer swap happens before the address is taken, as in
        // ObjectIdArrayArrayAt.
        CurveArrayCopyIfReferenced(a);
        return (OdGeCurve3d**)(*((byte**)a) + index * 4);
    }
    /// <summary>
    /// The reference count is the int at header offset 0, raised by one per AddRef.
    /// </summary>
    internal static void ObjectIdArrayArrayBufferAddRef(OdDbObjectIdArrayArray.Buffer* a)
    {
        *((int*)a) = *((int*)a) + 1;
    }
    internal static void CurveArrayBufferAddRef(OdGeCurve3dArray.Buffer* a)
    {
        *((int*)a) = *((int*)a) + 1;
    }
    internal static OdDbObjectIdArrayArray.Buffer* ObjectIdArrayArrayBuffer(OdDbObjectIdArrayArray* a)
    {
        // The header always sits 16 bytes before the first element.
        return (OdDbObjectIdArrayArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static OdDbObjectIdArray* ObjectIdArrayArrayData(OdDbObjectIdArrayArray* a)
    {
        // The array object holds only the data pointer, so dereferencing it yields the first
        // element.
        return *((OdDbObjectIdArray**)a);
    }
    internal static OdValueArray.Buffer* ValueArrayBuffer(OdValueArray* a)
    {
        return (OdValueArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static OdGeCurve3dArray.Buffer* CurveArrayBuffer(OdGeCurve3dArray* a)
    {
        return (OdGeCurve3dArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static OdGeCurve3d** CurveArrayData(OdGeCurve3dArray* a)
    {
        return *((OdGeCurve3d***)a);
    }
    internal static OdDbObjectId* ObjectIdArrayData(OdDbObjectIdArray* a)
    {
        return *((OdDbObjectId**)a);
    }
    internal static OdDbObjectIdArray* ObjectIdArrayArrayBufferData(OdDbObjectIdArrayArray.Buffer* a)
    {
        // Data begins 16 bytes after the header, the inverse of ObjectIdArrayArrayBuffer.
        return (OdDbObjectIdArray*)((byte*)a + 16);
    }
    internal static OdGeCurve3d** CurveArrayBufferData(OdGeCurve3dArray.Buffer* a)
    {
        return (OdGeCurve3d**)((byte*)a + 16);
    }
    /// <summary>
    /// Each 4-byte element is itself an array whose header lies 16 bytes before its data. Buffers
    /// are released from the last element back to the first, and a count of zero does nothing.
    /// </summary>
    internal static void DestroyObjectIdArrays(OdDbObjectIdArray* objects, int numObjects)
    {
        if (numObjects != 0)
        {
            do
            {
                --numObjects;
                ObjectIdArrayBufferRelease((OdDbObjectIdArray.Buffer*)(*((byte**)((byte*)objects + numObjects * 4)) - 16));
            } while (numObjects != 0);
        }
    }
    internal static void CurveArrayCopyBuffer(OdGeCurve3dArray* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int num;
        int num5;
        // The header of the current block is found 16 bytes before the data pointer.
        OdGeCurve3dArray.Buffer* block = (OdGeCurve3dArray.Buffer*)(*((byte**)a) - 16);
        // A positive grow step rounds capacity to a multiple of it. Zero or negative grows by a
        // percentage of the used count. With force_size, capacity is exactly len.
        int growBy = *((int*)((byte*)block + 4));
        num = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                // Example with growBy 8 and the int at offset 8 equal to 16: len 20 exceeds both,
                // num becomes 40, and the rounding below gives (39 / 8) * 8 = 32.
                if ((len > *((int*)((byte*)block + 8))) && (len > growBy))
                {
                    num = len << 1;
                }
                else
                {
                    // Example with growBy 8, len 5 and a larger int at offset 8: num is 13, and
                    // the rounding below gives (12 / 8) * 8 = 8.
                    num = growBy + len;
                }
                num = ((num - 1) / growBy) * growBy;
            }
            else
            {
                num = *((int*)((byte*)block + 12));
                // Example with growBy -50 and 10 used: (10 * -50) / -100 + 10 = 15, then raised to
                // len if len is larger. With growBy 0 the result is just the used count.
                num = ((num * growBy) / -100) + num;
                num = num >= len ? num : len;
            }
        }
        // The new block gets the computed capacity and keeps the same grow step.
        OdGeCurve3dArray.Buffer* replacement = CurveArrayBufferAllocate(num, growBy);
        int used = *((int*)((byte*)block + 12));
        // Only min(used, len) elements move, so a smaller len truncates. That same count becomes
        // the new block's used count.
        num5 = num = used >= len ? len : used;
        byte* objects = (byte*)block + 16;
        if (num != 0)
        {
            // The byte distance between the two blocks lets one walking pointer address both
            // source and target. Curve pointers move as raw 4-byte values with no per-element
            // construction.
            int short_disp = (int)((byte*)replacement - (byte*)block);
            do
            {
                --num5;
                *((int*)(objects + short_disp)) = *((int*)objects);
                objects += 4;
            } while (num5 != 0);
        }
        *((int*)((byte*)replacement + 12)) = num;
        *((byte**)a) = (byte*)replacement + 16;
        // The array already points at the new data, so releasing the old block cannot affect the
        // copied elements.
        CurveArrayBufferRelease(block);
    }
    /// <summary>
    /// Curve pointers are not destroyed element by element, so any count leaves memory untouched.
    /// </summary>
    internal static void DestroyCurvePointers(OdGeCurve3d** objects, int numObjects)
    {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ObjectIdArraysUseRealloc()
    {
        return false;
    }
    internal static void DestroyObjectIdArrays(OdDbObjectIdArray* pObject)
    {
        // Releases the single nested array's buffer, found 16 bytes before its data pointer.
        ObjectIdArrayBufferRelease((OdDbObjectIdArray.Buffer*)(*((byte**)pObject) - 16));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CurvePointersUseRealloc()
    {
        return false;
    }
    internal static void DestroyCurvePointers(OdGeCurve3d** pObject)
    {
    }
    internal static void CopyCurvePointers(OdGeCurve3d** pDestination, OdGeCurve3d** pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            // Copies raw 4-byte pointers front to back. Overlapping ranges with the destination
            // above the source would be read after being overwritten.
            int short_disp = (int)((byte*)pDestination - (byte*)pSource);
            do
            {
                --numObjects;
                *((int*)((byte*)pSource + short_disp)) = *((int*)pSource);
                pSource = (OdGeCurve3d**)((byte*)pSource + 4);
            } while (numObjects != 0);
        }
    }
    internal static void* ObjectIdArrayScalarDelete(OdDbObjectIdArray* a, uint flags)
    {
        // The buffer is always released. The 4-byte array object is freed only when bit 0 of flags
        // is set.
        ObjectIdArrayBufferRelease((OdDbObjectIdArray.Buffer*)(*((byte**)a) - 16));
        if ((flags & 1) != 0)
        {
            delete((void*)a, 4u);
        }
        return (void*)a;
    }
    internal static void CopyCurvePointer(OdGeCurve3d** pObject, OdGeCurve3d** value)
    {
        *((int*)pObject) = *((int*)value);
    }

    internal static double* asDblArray(OdGePoint3d* pnt)
    {
        // Reinterprets the point in place as consecutive doubles, with no copy.
        return (double*)pnt;
    }
    internal static int RealToString(double v, int unit, int prec, WCharArray64* buf)
    {
        // Passes the buffer with a length of 64 characters and returns the native status
        // unchanged.
        return gcdbRToS(v, unit, prec, (char*)buf, 64u);
    }
    /// <summary>
    /// Stores the raw record pointer into the first field and returns a.
    /// </summary>
    internal static OdDbLayerTableRecordPtr* LayerTableRecordPtrAttach(OdDbLayerTableRecordPtr* a, OdDbLayerTableRecord* pObject, OdRxObjMod mode)
    {
        *((OdDbLayerTableRecord**)a) = pObject;
        return a;
    }
    internal static OdDbLayerTableRecord* LayerTableRecordPtrGet(OdDbLayerTableRecordPtr* a)
    {
        return *((OdDbLayerTableRecord**)a);
    }
    internal static OdGePoint3d* PointArrayGetPtrAt(OdGePoint3dArray* a, int arrayIndex)
    {
        // Points are 24 bytes, so index 2 is at data + 48. There is no bounds check or
        // CopyIfReferenced call.
        return (OdGePoint3d*)(*((byte**)a) + arrayIndex * 24);
    }
    internal static OdDbObjectId* ObjectIdArrayGetPtrAt(OdDbObjectIdArray* a, int arrayIndex)
    {
        // Ids are 4 bytes, so index 5 is at data + 20.
        return (OdDbObjectId*)(*((byte**)a) + arrayIndex * 4);
    }
    internal static OdGePoint3dArray.Buffer* PointArrayBuffer(OdGePoint3dArray* a)
    {
        return (OdGePoint3dArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static OdGePoint3d* PointArrayData(OdGePoint3dArray* a)
    {
        return *((OdGePoint3d**)a);
    }
    internal static int GetKeyword(char* pszPrompt, WCharArray128* buf)
    {
        // The keyword is written into the 128-character buffer, and the native status is returned.
        return gcedGetKword(pszPrompt, (char*)buf, 128u);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFlag(int nFlags, int cb)
    {
        // Example: nFlags 6 with cb 4 gives 4, so true; with cb 1 it gives 0, so false. With
        // several bits in cb, any one set bit is enough.
        return (nFlags & cb) != 0;
    }
    internal static void SetFlag(ref int nFlags, int cb, [MarshalAs(UnmanagedType.U1)] bool bAdd)
    {
        // Example: nFlags 5 (binary 101) with cb 2 added becomes 7; removing cb 4 from 5 leaves 1.
        if (bAdd)
        {
            nFlags = nFlags | cb;
        }
        else
        {
            nFlags = nFlags & ~cb;
        }
    }
    internal static void FullSubentPathArrayDestroy(OdDbFullSubentPathArray* a)
    {
        // Releases the path buffer found 16 bytes before the data pointer.
        FullSubentPathArrayBufferRelease((OdDbFullSubentPathArray.Buffer*)(*((byte**)a) - 16));
    }
    internal static void FullSubentPathArrayBufferAddRef(OdDbFullSubentPathArray.Buffer* a)
    {
        *((int*)a) = *((int*)a) + 1;
    }
    internal static OdDbFullSubentPath* FullSubentPathArrayBufferData(OdDbFullSubentPathArray.Buffer* a)
    {
        return (OdDbFullSubentPath*)((byte*)a + 16);
    }
    internal static OdDbFullSubentPathArray.Buffer* FullSubentPathArrayBuffer(OdDbFullSubentPathArray* a)
    {
        return (OdDbFullSubentPathArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static void DestroyFullSubentPaths(OdDbFullSubentPath* objects, int numObjects)
    {
        if (numObjects != 0)
        {
            // Paths are 16 bytes each. Destructors run from the last path back to the first,
            // starting at objects + numObjects * 16.
            byte* end_addr = (byte*)objects + numObjects * 16;
            do
            {
                --numObjects;
                end_addr -= 16;
                DestructFullSubentPath((OdDbFullSubentPath*)end_addr);
            } while (numObjects != 0);
        }
    }
    internal static void StubArrayBufferAddRef(OdDbStubArray.Buffer* a)
    {
        *((int*)a) = *((int*)a) + 1;
    }
    /// <summary>
    /// Zeroes all three 4-byte fields, so a fresh id is 12 zero bytes.
    /// </summary>
    internal static OdDbSubentId* SubentIdConstruct(OdDbSubentId* a)
    {
        *((int*)a) = 0;
        *((int*)((byte*)a + 4)) = 0;
        *((int*)((byte*)a + 8)) = 0;
        return a;
    }
    /// <summary>
    /// Stub pointers are not destroyed here for any count.
    /// </summary>
    internal static void DestroyStubPointers(OdDbStub** objects, int numObjects)
    {
    }
    internal static OdDbStub** StubArrayBufferData(OdDbStubArray.Buffer* a)
    {
        return (OdDbStub**)((byte*)a + 16);
    }
    internal static OdDbStubArray.Buffer* StubArrayBuffer(OdDbStubArray* a)
    {
        return (OdDbStubArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static OdDbFullSubentPath* FullSubentPathConstruct(OdDbFullSubentPath* a)
    {
        // Constructs only the base part at the same address, then returns that address.
        ConstructBaseFullSubentPath((OdDbBaseFullSubentPath*)a);
        return a;
    }
    internal static double* asDblArray(OdGeVector3d* vec)
    {
        return (double*)vec;
    }
    internal static OdGePoint3d* asPnt3d(double* pnt)
    {
        return (OdGePoint3d*)pnt;
    }
    internal static OdGeVector3d* asVec3d(double* vec)
    {
        return (OdGeVector3d*)vec;
    }
    /// <summary>
    /// Copies the components at offsets 0, 8 and 16 one by one, which also works when a and source
    /// are the same vector.
    /// </summary>
    internal static OdGeVector3d* VectorAssign(OdGeVector3d* a, OdGeVector3d* source)
    {
        *((double*)a) = *((double*)source);
        *((double*)((byte*)a + 8)) = *((double*)((byte*)source + 8));
        *((double*)((byte*)a + 16)) = *((double*)((byte*)source + 16));
        return a;
    }
    internal static double* MatrixRow(OdGeMatrix3d* a, int row)
    {
        // Rows are 32 bytes (four doubles), so row 2 begins at byte 64. MatrixRowConst computes
        // the same address.
        return (double*)((byte*)a + row * 32);
    }
    internal static double* MatrixRowConst(OdGeMatrix3d* a, int row)
    {
        return (double*)((byte*)a + row * 32);
    }
    internal static OdDbObjectIdArray* ObjectIdArrayClear(OdDbObjectIdArray* a)
    {
        // Erasing from begin to end empties the array but keeps the array object itself.
        OdDbObjectId* end = ObjectIdArrayEndNonConst(a);
        ObjectIdArrayErase(a, ObjectIdArrayBeginNonConst(a), end);
        return a;
    }
    internal static OdDbObjectId* ObjectIdArrayEnd(OdDbObjectIdArray* a)
    {
        return ObjectIdArrayEndNonConst(a);
    }
    internal static OdDbObjectId* ObjectIdArrayBegin(OdDbObjectIdArray* a)
    {
        return ObjectIdArrayBeginNonConst(a);
    }
    internal static OdDbObjectIdArray* ObjectIdArrayResize(OdDbObjectIdArray* a, int logLength)
    {
        // Sets the logical length directly and returns a so calls can be chained.
        ObjectIdArraySetLogicalLength(a, logLength);
        return a;
    }
    /// <summary>
    /// Sets each 4-byte id to 0, from the last slot back to the first. A count of zero writes
    /// nothing.
    /// </summary>
    internal static void ConstructObjectIds(OdDbObjectId* pDestination, int numObjects)
    {
        if (numObjects != 0)
        {
            do
            {
                --numObjects;
                *((int*)((byte*)pDestination + numObjects * 4)) = 0;
            } while (numObjects != 0);
        }
    }
    /// <summary>
    /// The stub pointer becomes the id's only field.
    /// </summary>
    internal static OdDbObjectId* ObjectIdConstruct(OdDbObjectId* a, OdDbStub* objectId)
    {
        *((OdDbStub**)a) = objectId;
        return a;
    }

    internal static void DsdEntryArrayDestroy(OdGcDsdEntryArray* a)
    {
        // Releases the entry buffer found 16 bytes before the data pointer.
        DsdEntryArrayBufferRelease((OdGcDsdEntryArray.Buffer*)(*((byte**)a) - 16));
    }
    internal static void StringArrayDestroy(OdStringArray* a)
    {
        StringArrayBufferRelease((OdStringArray.Buffer*)(*((byte**)a) - 16));
    }
    internal static OdString* StringArrayAt(OdStringArray* a, int index)
    {
        // The possible buffer swap in CopyIfReferenced happens before the 4-byte-stride address is
        // taken.
        StringArrayCopyIfReferenced(a);
        return (OdString*)(*((byte**)a) + index * 4);
    }
    internal static void DsdEntryArrayBufferAddRef(OdGcDsdEntryArray.Buffer* a)
    {
        *((int*)a) = *((int*)a) + 1;
    }
    internal static GcPlDSDEntry* DsdEntryArrayBufferData(OdGcDsdEntryArray.Buffer* a)
    {
        return (GcPlDSDEntry*)((byte*)a + 16);
    }
    internal static void StringArrayBufferAddRef(OdStringArray.Buffer* a)
    {
        *((int*)a) = *((int*)a) + 1;
    }
    internal static OdString* StringArrayBufferData(OdStringArray.Buffer* a)
    {
        return (OdString*)((byte*)a + 16);
    }
    internal static OdGcDsdEntryArray.Buffer* DsdEntryArrayBuffer(OdGcDsdEntryArray* a)
    {
        return (OdGcDsdEntryArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static OdStringArray.Buffer* StringArrayBuffer(OdStringArray* a)
    {
        return (OdStringArray.Buffer*)(*((byte**)a) - 16);
    }
    internal static void DsdEntryArrayReallocatorDestroy(OdGcDsdEntryArray.reallocator* a)
    {
        // The byte at offset 4 acts as a flag, and the buffer at offset 0 is released only while
        // that byte is zero.
        if (*((byte*)a + 4) == 0)
        {
            DsdEntryArrayBufferRelease(*((OdGcDsdEntryArray.Buffer**)a));
        }
    }
    internal static void StringArrayReallocatorDestroy(OdStringArray.reallocator* a)
    {
        // Uses the same rule as the entry reallocator: a nonzero byte at offset 4 skips the
        // release.
        if (*((byte*)a + 4) == 0)
        {
            StringArrayBufferRelease(*((OdStringArray.Buffer**)a));
        }
    }
    internal static void ConstructDsdEntry(GcPlDSDEntry* pObject)
    {
        InitDsdEntry(pObject);
    }
    internal static void MoveDsdEntries(GcPlDSDEntry* pDestination, GcPlDSDEntry* pSource, int numObjects)
    {
        // When the destination starts inside the source range and above it, copying forward would
        // overwrite entries before reading them, so they move last to first. Example: source at 0,
        // destination at 8, three 8-byte entries: 8 lies in [0, 24), so entries 2, 1, 0 move in
        // that order.
        if (pDestination > pSource && pDestination < (GcPlDSDEntry*)((byte*)pSource + numObjects * 8))
        {
            byte* dest_addr = (byte*)pDestination + numObjects * 8;
            // diff is negative, reaching from each destination entry back to its source.
            int diff = (int)((byte*)pSource - (byte*)pDestination);
            while (numObjects != 0)
            {
                --numObjects;
                dest_addr -= 8;
                AssignDsdEntry((GcPlDSDEntry*)dest_addr, (GcPlDSDEntry*)(dest_addr + diff));
            }
            return;
        }
        // In every other case, including a destination below the source, entries are assigned
        // front to back.
        int num = numObjects;
        byte* start_addr = (byte*)pSource;
        int offset = (int)((byte*)pDestination - (byte*)pSource);
        while (num != 0)
        {
            --num;
            AssignDsdEntry((GcPlDSDEntry*)(start_addr + offset), (GcPlDSDEntry*)start_addr);
            start_addr += 8;
        }
    }
    /// <summary>
    /// Applies the same capacity rules as CurveArrayCopyBuffer, with 4-byte strings.
    /// </summary>
    internal static void StringArrayCopyBuffer(OdStringArray* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int num;
        int num5;
        OdStringArray.Buffer* block = (OdStringArray.Buffer*)(*((byte**)a) - 16);
        int growBy = *((int*)((byte*)block + 4));
        num = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if ((len > *((int*)((byte*)block + 8))) && (len > growBy))
                {
                    num = len << 1;
                }
                else
                {
                    num = growBy + len;
                }
                num = ((num - 1) / growBy) * growBy;
            }
            else
            {
                num = *((int*)((byte*)block + 12));
                num = ((num * growBy) / -100) + num;
                num = num >= len ? num : len;
            }
        }
        OdStringArray.Buffer* replacement = StringArrayBufferAllocate(num, growBy);
        int used = *((int*)((byte*)block + 12));
        num5 = num = used >= len ? len : used;
        byte* objects = (byte*)block + 16;
        if (num != 0)
        {
            int short_disp = (int)((byte*)replacement - (byte*)block);
            do
            {
                --num5;
                // Copy-constructs each string rather than copying raw bits, so the new block holds
                // its own strings before the old one is released.
                CopyConstructOdString((OdString*)(objects + short_disp), (OdString*)objects);
                objects += 4;
            } while (num5 != 0);
        }
        *((int*)((byte*)replacement + 12)) = num;
        *((byte**)a) = (byte*)replacement + 16;
        StringArrayBufferRelease(block);
    }
    internal static void DestroyStrings(OdString* objects, int numObjects)
    {
        if (numObjects != 0)
        {
            // Strings are 4 bytes each and are destructed from the last one back to the first.
            byte* end_addr = (byte*)objects + numObjects * 4;
            do
            {
                --numObjects;
                end_addr -= 4;
                DestructOdString((OdString*)end_addr);
            } while (numObjects != 0);
        }
    }
    internal static void ConstructString(OdString* pObject)
    {
        InitOdString(pObject);
    }
    internal static void MoveStrings(OdString* pDestination, OdString* pSource, int numObjects)
    {
        // Uses the same overlap rule as MoveDsdEntries with a 4-byte stride. Example: source at 0,
        // destination at 4, three strings: 4 lies in [0, 12), so the copy runs backward.
        if (pDestination > pSource && pDestination < (OdString*)((byte*)pSource + numObjects * 4))
        {
            byte* dest_addr = (byte*)pDestination + numObjects * 4;
            int diff = (int)((byte*)pSource - (byte*)pDestination);
            while (numObjects != 0)
            {
                --numObjects;
                dest_addr -= 4;
                SetOdString((OdString*)dest_addr, (OdString*)(dest_addr + diff));
            }
            return;
        }
        int num = numObjects;
        byte* start_addr = (byte*)pSource;
        int offset = (int)((byte*)pDestination - (byte*)pSource);
        while (num != 0)
        {
            --num;
            SetOdString((OdString*)(start_addr + offset), (OdString*)start_addr);
            start_addr += 4;
        }
    }
    /// <summary>
    /// Applies the same capacity rules as CurveArrayCopyBuffer. Entries are 8 bytes and are built
    /// in the new block with the two-argument InitDsdEntry.
    /// </summary>
    internal static void DsdEntryArrayCopyBuffer(OdGcDsdEntryArray* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int num;
        int num5;
        OdGcDsdEntryArray.Buffer* block = (OdGcDsdEntryArray.Buffer*)(*((byte**)a) - 16);
        int growBy = *((int*)((byte*)block + 4));
        num = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if ((len > *((int*)((byte*)block + 8))) && (len > growBy))
                {
                    num = len << 1;
                }
                else
                {
                    num = growBy + len;
                }
                num = ((num - 1) / growBy) * growBy;
            }
            else
            {
                num = *((int*)((byte*)block + 12));
                num = ((num * growBy) / -100) + num;
                num = num >= len ? num : len;
            }
        }
        OdGcDsdEntryArray.Buffer* replacement = DsdEntryArrayBufferAllocate(num, growBy);
        int used = *((int*)((byte*)block + 12));
        num5 = num = used >= len ? len : used;
        byte* objects = (byte*)block + 16;
        if (num != 0)
        {
            int short_disp = (int)((byte*)replacement - (byte*)block);
            do
            {
                --num5;
                InitDsdEntry((GcPlDSDEntry*)(objects + short_disp), (GcPlDSDEntry*)objects);
                objects += 8;
            } while (num5 != 0);
        }
        *((int*)((byte*)replacement + 12)) = num;
        *((byte**)a) = (byte*)replacement + 16;
        DsdEntryArrayBufferRelease(block);
    }
    internal static void ConstructDsdEntries(GcPlDSDEntry* pDestination, int numObjects, GcPlDSDEntry* value)
    {
        if (numObjects != 0)
        {
            // Every 8-byte slot is initialised from the same value, last slot first.
            byte* end_addr = (byte*)pDestination + numObjects * 8;
            do
            {
                --numObjects;
                end_addr -= 8;
                InitDsdEntry((GcPlDSDEntry*)end_addr, value);
            } while (numObjects != 0);
        }
    }
    internal static void CopyDsdEntries(GcPlDSDEntry* pDestination, GcPlDSDEntry* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            // Assigns entries front to back with AssignDsdEntry rather than InitDsdEntry.
            int short_disp = (int)((byte*)pDestination - (byte*)pSource);
            do
            {
                --numObjects;
                AssignDsdEntry((GcPlDSDEntry*)((byte*)pSource + short_disp), pSource);
                pSource = (GcPlDSDEntry*)((byte*)pSource + 8);
            } while (numObjects != 0);
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DsdEntriesUseRealloc()
    {
        return false;
    }
    internal static void DestroyStrings(OdString* pObject)
    {
        // Destructs one string at pointer.
        DestructOdString(pObject);
    }
    internal static void ConstructStrings(OdString* pDestination, OdString* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            // Copy-constructs each source string into the matching destination slot, front to
            // back.
            int short_disp = (int)((byte*)pDestination - (byte*)pSource);
            do
            {
                --numObjects;
                CopyConstructOdString((OdString*)((byte*)pSource + short_disp), pSource);
                pSource = (OdString*)((byte*)pSource + 4);
            } while (numObjects != 0);
        }
    }
    internal static void ConstructStrings(OdString* pDestination, int numObjects, OdString* value)
    {
        if (numObjects != 0)
        {
            // Fills every slot with a copy of value, last slot first.
            byte* end_addr = (byte*)pDestination + numObjects * 4;
            do
            {
                --numObjects;
                end_addr -= 4;
                CopyConstructOdString((OdString*)end_addr, value);
            } while (numObjects != 0);
        }
    }
    internal static void CopyStrings(OdString* pDestination, OdString* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            // Uses SetOdString, where ConstructStrings uses CopyConstructOdString.
            int short_disp = (int)((byte*)pDestination - (byte*)pSource);
            do
            {
                --numObjects;
                SetOdString((OdString*)((byte*)pSource + short_disp), pSource);
                pSource = (OdString*)((byte*)pSource + 4);
            } while (numObjects != 0);
        }
    }
    internal static void* StringScalarDelete(OdString* a, uint flags)
    {
        // The string is always destructed. Its 4 bytes are freed only when bit 0 of flags is set.
        DestructOdString(a);
        if ((flags & 1) != 0)
        {
            delete((void*)a, 4u);
        }
        return (void*)a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringsUseRealloc()
    {
        return false;
    }
    internal static void ConstructDsdEntries(GcPlDSDEntry* pDestination, GcPlDSDEntry* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            // Initialises each 8-byte entry from its source counterpart, front to back.
            int short_disp = (int)((byte*)pDestination - (byte*)pSource);
            do
            {
                --numObjects;
                InitDsdEntry((GcPlDSDEntry*)((byte*)pSource + short_disp), pSource);
                pSource = (GcPlDSDEntry*)((byte*)pSource + 8);
            } while (numObjects != 0);
        }
    }
    internal static void ConstructDsdEntry(GcPlDSDEntry* pObject, GcPlDSDEntry* value)
    {
        InitDsdEntry(pObject, value);
    }
    internal static void ConstructString(OdString* pObject, OdString* value)
    {
        CopyConstructOdString(pObject, value);
    }
    internal static OdString* InitString(OdString* a)
    {
        // Initialises the string in place and returns the same pointer.
        InitOdString(a);
        return a;
    }
}
