using System;
using System.Collections.Generic;
using NordaRia.PlottingServices;
using Xunit;

namespace Tests
{
    public class PlottingTests
    {
        // イベント名ごとのハンドラを付ける（add が偽なら外す）
        private static void Hook(object source, Dictionary<string, Delegate> handlers, bool add)
        {
            foreach (var h in handlers)
            {
                if (add)
                    source.GetType().GetEvent(h.Key).AddEventHandler(source, h.Value);
                else
                    source.GetType().GetEvent(h.Key).RemoveEventHandler(source, h.Value);
            }
        }

        [Fact]
        public void PlotCallsTheReactorsInOrderAndCancelOnlyCancels()
        {
            var seen = new List<string>();
            var manager = new PlotReactorManager();
            var handlers = new Dictionary<string, Delegate>
            {
                ["BeginPlot"] = (BeginPlotEventHandler)((s, e) => seen.Add("BeginPlot " + e.PlotType)),
                ["BeginDocument"] = (BeginDocumentEventHandler)((s, e) => seen.Add($"BeginDocument {e.DocumentName} {e.Copies} {e.PlotToFile} {e.FileName}")),
                ["BeginPage"] = (BeginPageEventHandler)((s, e) => seen.Add("BeginPage " + e.LastPage)),
                ["EndPage"] = (EndPageEventHandler)((s, e) => seen.Add("EndPage " + e.Status)),
                ["EndDocument"] = (EndDocumentEventHandler)((s, e) => seen.Add("EndDocument " + e.Status)),
                ["EndPlot"] = (EndPlotEventHandler)((s, e) => seen.Add("EndPlot " + e.Status)),
                ["PlotCancelled"] = (PlotCancelledEventHandler)((s, e) => seen.Add("PlotCancelled")),
            };
            BeginPlotEventHandler removed = (s, e) => seen.Add("removed");
            manager.BeginPlot += removed;
            Hook(manager, handlers, true);
            manager.BeginPlot -= removed;
            try
            {
                HostRun.Run("PLOT\n\nPLOT\n*Cancel*\n", out _);
            }
            finally
            {
                Hook(manager, handlers, false);
            }
            Assert.Equal(new[] { "BeginPlot Plot", "BeginDocument Drawing1.dwg 1 True Drawing1.plt", "BeginPage True", "EndPage Continue",
                "EndDocument Continue", "EndPlot Continue", "PlotCancelled" }, seen);
        }
    }
}
