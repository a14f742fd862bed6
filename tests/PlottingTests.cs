/*
 * Checks the order of plot and publish events. Handlers are attached by event name through
 * reflection, PLOT or PUBLISH runs from a script, and the recorded strings are compared. Handlers
 * are detached in finally blocks because the events outlive each test; the remaining test only
 * constructs empty publishing collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.PlottingServices;
using NordaRia.Publishing;
using Xunit;

namespace Tests
{
    public class PlottingTests
    {
        // イベント名ごとのハンドラを付ける（add が偽なら外す）
        private static void Hook(object source, Dictionary<string, Delegate> handlers, bool add)
        {
            // Each key must name a public event on the source's runtime type, and each delegate
            // must match that event's handler type, or the add or remove fails.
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
            // This handler is added and then removed before the run, which checks that removal
            // works: removed must not appear in seen.
            BeginPlotEventHandler removed = (s, e) => seen.Add("removed");
            manager.BeginPlot += removed;
            Hook(manager, handlers, true);
            manager.BeginPlot -= removed;
            try
            {
                // The first PLOT takes its default at the blank line and runs the whole sequence.
                // The second is cancelled at its prompt and raises only PlotCancelled. The test
                // expects a freshly built manager to receive these events.
                HostRun.Run("PLOT\n\nPLOT\n*Cancel*\n", out _);
            }
            finally
            {
                Hook(manager, handlers, false);
            }
            // One copy is plotted to file as Drawing1.plt with a single page, so BeginPage reports
            // LastPage as true.
            Assert.Equal(new[] { "BeginPlot Plot", "BeginDocument Drawing1.dwg 1 True Drawing1.plt", "BeginPage True", "EndPage Continue",
                "EndDocument Continue", "EndPlot Continue", "PlotCancelled" }, seen);
        }

        // 新しい入れ物もそのまま読める
        [Fact]
        public void NewPublishingCollectionsCanBeRead()
        {
            // Both collections start empty and can be read without anything added.
            Assert.Empty(new EPlotPropertyBag("id", "url", "location").Properties);
            Assert.Equal(0, new Dwf3dNavigationTreeNodeCollection().Count);
        }

        [Fact]
        public void PublishRaisesTheSheetAndEachEntityOfModelSpace()
        {
            var seen = new List<string>();
            Database sheetDatabase = null;
            var handlers = new Dictionary<string, Delegate>
            {
                ["AboutToBeginPublishing"] = (AboutToBeginPublishingEventHandler)((s, e) => seen.Add("AboutToBeginPublishing")),
                ["BeginPublishingSheet"] = (BeginPublishingSheetEventHandler)((s, e) => seen.Add("BeginPublishingSheet " + e.UniqueId)),
                ["BeginSheet"] = (BeginSheetEventHandler)((s, e) => { sheetDatabase = e.Database; seen.Add("BeginSheet"); }),
                ["BeginEntity"] = (BeginEntityEventHandler)((s, e) => seen.Add("BeginEntity " + e.UniqueEntityId)),
                ["EndEntity"] = (EndEntityEventHandler)((s, e) => seen.Add("EndEntity " + e.Entity.Handle)),
                ["EndSheet"] = (EndSheetEventHandler)((s, e) => seen.Add("EndSheet")),
                ["BeginAggregation"] = (BeginAggregationEventHandler)((s, e) => seen.Add("BeginAggregation " + e.DwfFileName)),
                ["AboutToEndPublishing"] = (AboutToEndPublishingEventHandler)((s, e) => seen.Add("AboutToEndPublishing " + e.DwfFileName)),
                ["EndPublish"] = (EndPublishEventHandler)((s, e) => seen.Add("EndPublish " + e.DwfFileName)),
            };
            Hook(Application.Publisher, handlers, true);
            Document doc;
            try
            {
                // One line from 0,0 to 10,0 and one circle, so model space holds two entities.
                doc = HostRun.Run("LINE\n0,0\n10,0\n\nCIRCLE\n5,5\n2\nPUBLISH\n", out _);
            }
            finally
            {
                Hook(Application.Publisher, handlers, false);
            }
            // These are the handles in the order the current space lists them. The publish must
            // raise BeginEntity and EndEntity as pairs in that same order.
            string[] handles = HostRun.Entities(doc).Select(e => e.Handle.ToString()).ToArray();
            Assert.Equal(new[] { "AboutToBeginPublishing", "BeginPublishingSheet Drawing1.dwg-Model", "BeginSheet", "BeginEntity " + handles[0],
                "EndEntity " + handles[0], "BeginEntity " + handles[1], "EndEntity " + handles[1], "EndSheet", "BeginAggregation Drawing1.dwf",
                "AboutToEndPublishing Drawing1.dwf", "EndPublish Drawing1.dwf" }, seen);
            // The sheet is published from the document's own database instance.
            Assert.Same(doc.Database, sheetDatabase);
        }
    }
}
