// Stand-in for the CAD's plotter (PLOT): it prints nothing, but calls the plot reactors in the CAD's order for the
// current drawing as one document of one page.
using System;
using System.IO;
using NordaRia.ApplicationServices;
using NordaRia.EditorInput;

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
                Module1.NotifyPlotReactors(r => Module1.dcj((CPlotReactor*)r));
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
                Module1.NotifyPlotReactors(r => Module1.dcd((CPlotReactor*)r, progress, 0));
                Module1.NotifyPlotReactors(r => Module1.dce((CPlotReactor*)r, info, doc, 1, true, path));
                Module1.NotifyPlotReactors(r => Module1.dcf((CPlotReactor*)r, page, info, true));
                Module1.NotifyPlotReactors(r => Module1.dcg((CPlotReactor*)r, 0));
                Module1.NotifyPlotReactors(r => Module1.dch((CPlotReactor*)r, 0));
                Module1.NotifyPlotReactors(r => Module1.dci((CPlotReactor*)r, 0));
            }
            Module1.odrxFree(block);
        }
    }
}
