// Stand-in for the CAD core's drag sequences (native): a drag runs its
// one sample (the typed answer, which is also the click) between the begin and end notices of the input reactors,
// while gcedIsDragging answers 1, and then a draw jig's entity is drawn in a drawing context that draws nothing.
using System;
using NordaRia.Geometry;

internal unsafe partial class Module1
{
    // ドラッグ中か（gcedIsDragging）と、最後に入力された点（LASTPOINT）
    internal static bool s_dragging;
    private static Point3d s_lastPoint;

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
