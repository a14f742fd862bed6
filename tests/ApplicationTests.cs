using System;
using System.Collections.Generic;
using NordaRia.ApplicationServices;
using NordaRia.Runtime;
using Xunit;

namespace Tests
{
    public class ApplicationTests
    {
        private static readonly List<string> s_ran = new List<string>();

        [CommandMethod("NAME1")]
        [CommandMethod("NAME2")]
        public static void TwoNames()
        {
            s_ran.Add("TwoNames");
        }

        [Fact]
        public void EveryCommandNameRunsTheMethod()
        {
            s_ran.Clear();
            HostRun.Run("NAME1\nNAME2\n", out _);
            Assert.Equal(new[] { "TwoNames", "TwoNames" }, s_ran);
        }

        [Fact]
        public void ImpliedSelectionChangesOnlyWithThePickFirstSet()
        {
            int changed = 0;
            EventHandler onChanged = (s, e) => changed++;
            Module1.gcedAddCommand("TEST", "HOOKSEL", () => Application.DocumentManager.MdiActiveDocument.ImpliedSelectionChanged += onChanged);
            Document doc = HostRun.Run("HOOKSEL\nLINE\n0,0\n10,0\n\nGMPOWEREDIT\n5,0\nLIST\n", out _);
            doc.ImpliedSelectionChanged -= onChanged;
            // ダブルクリックで選ばれ、コマンドの後で外れる
            Assert.Equal(2, changed);
        }

        [Fact]
        public void AStringSentInACommandRunsAfterIt()
        {
            s_ran.Clear();
            Module1.gcedAddCommand("TEST", "SENDASK", () =>
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                doc.SendStringToExecute("NAME1 ", true, false, false);
                s_ran.Add(doc.Editor.GetString("\n名前").StringResult);
            });
            HostRun.Run("SENDASK\nhello\n", out _);
            Assert.Equal(new[] { "hello", "TwoNames" }, s_ran);
        }

        [Fact]
        public void ClosingDocumentsLeavesTheNextOneCurrent()
        {
            Document second = null;
            Module1.gcedAddCommand("TEST", "CLOSEFIRST", () =>
            {
                Document first = Application.DocumentManager.MdiActiveDocument;
                first.CommandEnded += (s, e) => { };
                second = Application.DocumentManager.Add("Drawing2.dwg");
                first.CloseAndDiscard();
            });
            HostRun.Run("CLOSEFIRST\nLINE\n0,0\n10,0\n\n", out _);
            Assert.Same(second, Application.DocumentManager.MdiActiveDocument);
            Assert.Single(HostRun.Entities(second));
        }
    }
}
