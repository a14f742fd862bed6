// Stand-in for the CAD's plotter and publisher (PLOT, PUBLISH): they print and write nothing, but call the plot
// reactors and raise the publisher's events in the CAD's order for the current drawing (one document of one page, one
// sheet of model space).
using System;
using System.IO;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.PlottingServices;
using NordaRia.Publishing;

namespace Host
{
    internal static unsafe class Plotting
    {
        private static Document Doc => Application.DocumentManager.MdiActiveDocument;

        private static string DrawingName => Module1.NativeDoc(Doc.GetImpObj()).Name;

        // PLOT: 出力ファイル名（Enter で図面名.plt）。取り消しは plotCancelled だけ
        internal static void Plot()
        {
            string name = DrawingName, fileName = Path.ChangeExtension(name, ".plt");
            PromptResult file = Doc.Editor.GetString($"\nプロットファイル名を入力 <{fileName}>");
            if (file.Status != PromptStatus.OK)
            {
                Module1.NotifyPlotReactors(r => Module1.OnPlotCancelled((CPlotReactor*)r));
                return;
            }
            if (file.StringResult != "")
                fileName = file.StringResult;
            // 進捗、プロット情報、ページ情報（中身は読まれない）
            byte* block = (byte*)Module1.odrxAlloc(12u);
            var progress = (GcPlPlotProgress*)block;
            var info = (GcPlPlotInfo*)(block + 4);
            var page = (GcPlPlotPageInfo*)(block + 8);
            fixed (char* d = name, f = fileName)
            {
                char* doc = d, path = f;
                Module1.NotifyPlotReactors(r => Module1.OnBeginPlot((CPlotReactor*)r, progress, 0));
                Module1.NotifyPlotReactors(r => Module1.OnBeginDocument((CPlotReactor*)r, info, doc, 1, true, path));
                Module1.NotifyPlotReactors(r => Module1.OnBeginPage((CPlotReactor*)r, page, info, true));
                Module1.NotifyPlotReactors(r => Module1.OnEndPage((CPlotReactor*)r, 0));
                Module1.NotifyPlotReactors(r => Module1.OnEndDocument((CPlotReactor*)r, 0));
                Module1.NotifyPlotReactors(r => Module1.OnEndPlot((CPlotReactor*)r, 0));
            }
            Module1.odrxFree(block);
        }

        // PUBLISH: 現在の図面をモデル空間の一枚のシートとして DWF に発行する
        internal static void Publish()
        {
            string name = DrawingName, dwf = Path.ChangeExtension(name, ".dwf");
            Database db = Doc.Database;
            Publisher publisher = Application.Publisher;
            // DSD データ、DSD 項目（8 バイト）、プロットログ（中身は読まれない）
            byte* block = (byte*)Module1.odrxAlloc(16u);
            var logger = new PlotLogger((IntPtr)(block + 12), false);
            publisher.FireAboutToBeginPublishing(new AboutToBeginPublishingEventArgs(new DsdData((IntPtr)block, false), IntPtr.Zero, logger, false));
            publisher.FireBeginPublishingSheet(new BeginPublishingSheetEventArgs(logger, new DsdEntry((IntPtr)(block + 4), false), name + "-Model"));
            var sheet = new PublishSheetEventArgs(IntPtr.Zero, PlotRotation.Degrees000, PlotPaperUnit.Millimeters, logger, NordaRia.DatabaseServices.PlotType.Display, db, ObjectId.Null);
            Module1.NotifyDwfMetadataReactors(p => p.FireBeginSheet(sheet));
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in space)
                {
                    var entity = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    var e = new PublishEntityEventArgs(IntPtr.Zero, entity, logger, false, entity.Handle.ToString(), ObjectId.Null);
                    Module1.NotifyDwfMetadataReactors(p => p.FireBeginEntity(e));
                    Module1.NotifyDwfMetadataReactors(p => p.FireEndEntity(e));
                }
                tr.Commit();
            }
            Module1.NotifyDwfMetadataReactors(p => p.FireEndSheet(sheet));
            publisher.FireBeginAggregation(new BeginAggregationEventArgs(IntPtr.Zero, "", dwf, logger));
            var job = new PublishEventArgs("", dwf, false, Path.Combine(Path.GetTempPath(), dwf));
            publisher.FireAboutToEndPublishing(job);
            publisher.FireEndPublish(job);
            Module1.odrxFree(block);
        }
    }
}
