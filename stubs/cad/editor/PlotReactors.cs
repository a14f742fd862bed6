// Stand-in for the CAD core's plot reactor manager (native): it keeps the reactors that NordaRia adds, and the host's
// plotter stand-in calls them.
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    private static readonly List<IntPtr> s_plotReactors = new List<IntPtr>();

    internal static void gcplAddPlotReactor(CPlotReactor* reactor)
    {
        s_plotReactors.Add((IntPtr)reactor);
    }

    internal static void gcplRemovePlotReactor(CPlotReactor* reactor)
    {
        s_plotReactors.Remove((IntPtr)reactor);
    }

    // 登録された順に、プロットリアクタへ一つの通知を送る（グルーの dcd ... dck がイベントにする）
    internal static void NotifyPlotReactors(Action<IntPtr> notify)
    {
        foreach (IntPtr r in s_plotReactors.ToArray())
            notify(r);
    }
}
