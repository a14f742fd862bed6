// Stand-in for the CAD core's plot reactor manager and DWF metadata manager (native): they keep the reactors that
// NordaRia adds, and the host's plotter and publisher stand-ins call them.
using System;
using System.Collections.Generic;
using NordaRia.Publishing;

internal unsafe partial class Module1
{
    private static readonly List<IntPtr> s_plotReactors = new List<IntPtr>();
    private static readonly List<IntPtr> s_dwfMetadataReactors = new List<IntPtr>();

    internal static void gcplAddPlotReactor(CPlotReactor* reactor)
    {
        s_plotReactors.Add((IntPtr)reactor);
    }

    internal static void gcplRemovePlotReactor(CPlotReactor* reactor)
    {
        s_plotReactors.Remove((IntPtr)reactor);
    }

    internal static void gcdmmAddReactor(MgDwfMetadataManagerReactor* reactor)
    {
        s_dwfMetadataReactors.Add((IntPtr)reactor);
    }

    internal static void gcdmmRemoveReactor(MgDwfMetadataManagerReactor* reactor)
    {
        s_dwfMetadataReactors.Remove((IntPtr)reactor);
    }

    // 登録された順に、プロットリアクタへ一つの通知を送る（グルーの OnBeginPlot ... OnPageCancelled がイベントにする）
    internal static void NotifyPlotReactors(Action<IntPtr> notify)
    {
        foreach (IntPtr r in s_plotReactors.ToArray())
            notify(r);
    }

    // DWF メタデータのリアクタごとに、その Publisher（+4 の GCHandle）へ知らせる
    internal static void NotifyDwfMetadataReactors(Action<Publisher> notify)
    {
        foreach (IntPtr r in s_dwfMetadataReactors.ToArray())
            notify(GetPublisher((PublisherRoot*)((byte*)r + 4)));
    }
}
