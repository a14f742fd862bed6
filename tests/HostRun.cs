/*
 * Starts the host with the assembly that holds the calculation commands as its argument, feeds a
 * script as the console input, and returns the document and the printed text; the helpers read the
 * current space and XData back. All tests share one document manager and its registered commands,
 * so parallel test runs are turned off.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // ホストを README の起動と同じ道で、入力の文字列で動かす
    internal static class HostRun
    {
        internal static Document Run(string script, out string output)
        {
            var writer = new StringWriter();
            Document doc = Host.Program.Run(new[] { typeof(Mechcalc.ExtendApplication).Assembly.Location }, new StringReader(script), writer, true);
            output = writer.ToString();
            return doc;
        }

        internal static List<Entity> Entities(Document doc)
        {
            Database db = doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                return space.Cast<ObjectId>().Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
            }
        }

        // アプリケーション名の XData の値（名前の後ろ、括弧を除く）
        internal static object[] XData(DBObject obj, string app)
        {
            // The value is null when the object has no XData for the application, and callers use
            // that as a filter; Skip(1) drops the application name.
            using (ResultBuffer rb = obj.GetXDataForApplication(app))
                return rb?.AsArray().Skip(1).Where(tv => tv.TypeCode != (short)DxfCode.ExtendedDataControlString).Select(tv => tv.Value).ToArray();
        }

        internal const string Rectangle = "LINE\n0,0\n100,0\n100,50\n0,50\n0,0\n\n";
    }
}
