// Stand-in for the CAD core's input point manager and drag sequences (native): each typed point goes to the point
// filters of the current document (a filter's new point replaces it) and then to its point monitors; a drag runs its
// one sample (the typed answer, which is also the click) between the begin and end notices of the input reactors,
// while gcedIsDragging answers 1, and then a draw jig's entity is drawn in a drawing context that draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using NordaRia.Geometry;

internal unsafe partial class Module1
{
    // 文書ごとの点フィルタと点モニタ（文書, オブジェクト）
    private static readonly List<KeyValuePair<IntPtr, IntPtr>> s_pointFilters = new List<KeyValuePair<IntPtr, IntPtr>>();
    private static readonly List<KeyValuePair<IntPtr, IntPtr>> s_pointMonitors = new List<KeyValuePair<IntPtr, IntPtr>>();

    // ドラッグ中か（gcedIsDragging）と、最後に入力された点（LASTPOINT）
    internal static bool s_dragging;
    private static Point3d s_lastPoint;

    internal static void gcedAddPointFilter(GcApDocument* doc, GcMgPointFilter* filter)
    {
        s_pointFilters.Add(new KeyValuePair<IntPtr, IntPtr>((IntPtr)doc, (IntPtr)filter));
    }

    internal static void gcedRemovePointFilter(GcApDocument* doc, GcMgPointFilter* filter)
    {
        s_pointFilters.Remove(new KeyValuePair<IntPtr, IntPtr>((IntPtr)doc, (IntPtr)filter));
    }

    internal static void gcedAddPointMonitor(GcApDocument* doc, GcMgPointMonitor* monitor)
    {
        s_pointMonitors.Add(new KeyValuePair<IntPtr, IntPtr>((IntPtr)doc, (IntPtr)monitor));
    }

    internal static void gcedRemovePointMonitor(GcApDocument* doc, GcMgPointMonitor* monitor)
    {
        s_pointMonitors.Remove(new KeyValuePair<IntPtr, IntPtr>((IntPtr)doc, (IntPtr)monitor));
    }

    private static void SetPoint(byte* at, Point3d point)
    {
        ((double*)at)[0] = point.X;
        ((double*)at)[1] = point.Y;
        ((double*)at)[2] = point.Z;
    }

    // 入力された点を点フィルタに渡し（新しい点が入力の点に代わる。Retry なら受け付けない）、その後で点モニタに渡す
    private static bool InputPoint(ref Point3d point)
    {
        // GcEdInputPoint: 文書 @0、計算済み @8、履歴 @12、最後の点 @32、生・グリップ・直交・スナップ・計算の点 @56..@152
        byte* input = (byte*)NativeHeap.Alloc(176);
        *(int*)input = (int)s_curDoc;
        *(int*)(input + 8) = 1;
        *(int*)(input + 12) = 0x80000;
        SetPoint(input + 32, s_lastPoint);
        for (int offset = 56; offset <= 152; offset += 24)
            SetPoint(input + offset, point);
        bool retry = false;
        foreach (var filter in s_pointFilters.Where(f => f.Key == (IntPtr)s_curDoc).ToArray())
        {
            byte* result = (byte*)NativeHeap.Alloc(40);
            SetPoint(result, point);
            PointFilterProcessInput((GcMgPointFilter*)filter.Value, (GcEdInputPoint*)input, (GcEdInputPointFilterResult*)result);
            point = new Point3d(((double*)result)[0], ((double*)result)[1], ((double*)result)[2]);
            retry |= PointFilterResultRetry((GcEdInputPointFilterResult*)result);
            SetPoint(input + 152, point);
            NativeHeap.Free(result);
        }
        foreach (var monitor in s_pointMonitors.Where(m => !retry && m.Key == (IntPtr)s_curDoc).ToArray())
        {
            byte* result = (byte*)NativeHeap.Alloc(32);
            PointMonitorMonitorInput((GcMgPointMonitor*)monitor.Value, (GcEdInputPoint*)input, (GcEdInputPointMonitorResult*)result);
            NativeHeap.Free(result);
        }
        NativeHeap.Free(input);
        return !retry;
    }

    // ドラッグの一続き（gcedDragGen、ジグの drag）: sample が入力を一つ読み（それがクリック）、drawn があれば描かせる。
    // 終わりの知らせには最後の点と、ドラッグ前の最後の点からのずれ
    internal static int gcedDragSequence(string prompt, Func<int> sample, CJigMEntity* drawn)
    {
        Point3d from = s_lastPoint;
        s_dragging = true;
        try
        {
            fixed (char* p = prompt)
            {
                char* pp = p;
                NotifyInput(r => ReactorBeginDragSequence((GcMgInputContextReactor*)r, pp));
            }
            int rc = sample();
            if (drawn != null)
            {
                OdGiWorldDraw* context = (OdGiWorldDraw*)NativeHeap.Alloc(16);
                JigEntityWorldDraw(drawn, context);
                NativeHeap.Free(context);
            }
            double* pt = stackalloc double[6] { s_lastPoint.X, s_lastPoint.Y, s_lastPoint.Z, s_lastPoint.X - from.X, s_lastPoint.Y - from.Y, s_lastPoint.Z - from.Z };
            NotifyInput(r => ReactorEndDragSequence((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (OdGePoint3d*)pt, (OdGeVector3d*)(pt + 3)));
            return rc;
        }
        finally
        {
            s_dragging = false;
        }
    }
}
