/*
 * Drives the host through command scripts and checks how it dispatches commands and raises the
 * document, pick-first and application events that a plug-in sees. Most tests register a throwaway
 * TEST command with Module1.gcedAddCommand whose body hooks events or makes calls during the run,
 * give HostRun.Run a script of one answer per line, and compare the strings they recorded with an
 * expected order. The static s_ran list is shared by the command method and several tests, so each
 * test that reads it clears it first. Handlers on the shared Application and DocumentManager are
 * removed in finally blocks so that later runs do not write into an old list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.Runtime;
using Xunit;

namespace Tests
{
    public class ApplicationTests
    {
        private static readonly List<string> s_ran = new List<string>();

        /// <summary>
        /// Two CommandMethod names on one static method: either name runs the same body, so a
        /// script that types both adds two entries.
        /// </summary>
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
            // The handler is attached inside a command because the run creates its own document.
            // The document the run returns is that same one, which is why it is unhooked there
            // afterwards.
            Module1.gcedAddCommand("TEST", "HOOKSEL", () => Application.DocumentManager.MdiActiveDocument.ImpliedSelectionChanged += onChanged);
            // The script draws a line from 0,0 to 10,0, double-clicks its midpoint 5,0 with
            // GMPOWEREDIT, then runs LIST. The host sets an empty pick-first set after every
            // command, yet the count must stay at 2 across all of them, so setting an already
            // empty set raises nothing.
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
                // Queues NAME1 while SENDASK is still running. The GetString that follows still
                // takes hello from the script, and NAME1 runs only after SENDASK ends, so hello is
                // recorded before TwoNames.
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
                // The first document is closed during its own command. The LINE later in the
                // script then draws into Drawing2, which is why Drawing2 must hold exactly one
                // entity.
                first.CloseAndDiscard();
            });
            HostRun.Run("CLOSEFIRST\nLINE\n0,0\n10,0\n\n", out _);
            Assert.Same(second, Application.DocumentManager.MdiActiveDocument);
            Assert.Single(HostRun.Entities(second));
        }

        [Fact]
        public void DocumentEventsFollowTheCadsOrder()
        {
            var seen = new List<string>();
            var docs = new List<object>();
            // Labels each document by the order in which it is first seen (D0, D1), so the
            // expected list does not depend on document names. The run's own document is D0
            // because CommandEnded for HOOKDOCS is the first event logged.
            string Name(object doc)
            {
                if (!docs.Contains(doc))
                    docs.Add(doc);
                return "D" + docs.IndexOf(doc);
            }
            void Hook(Document doc)
            {
                doc.CommandEnded += (s, e) => seen.Add("CommandEnded " + e.GlobalCommandName + " " + Name(s));
                doc.CommandCancelled += (s, e) => seen.Add("CommandCancelled " + e.GlobalCommandName + " " + Name(s));
                // 一度目の閉じるは拒否する
                doc.BeginDocumentClose += (s, e) => { seen.Add("BeginDocumentClose " + Name(s)); if (!seen.Contains("CloseAborted D1")) e.Veto(); };
                doc.CloseAborted += (s, e) => seen.Add("CloseAborted " + Name(s));
                doc.CloseWillStart += (s, e) => seen.Add("CloseWillStart " + Name(s));
            }
            DocumentCollection dm = Application.DocumentManager;
            // Makes one logging handler per DocumentCollection event, found by reflection as
            // "Document" plus the suffix, so all six can be added and removed in loops.
            var hooks = new[] { "Created", "ToBeDeactivated", "ToBeActivated", "Activated", "BecameCurrent", "ToBeDestroyed" }.ToDictionary(
                ev => typeof(DocumentCollection).GetEvent("Document" + ev), ev => (DocumentCollectionEventHandler)((s, e) => seen.Add(ev + " " + Name(e.Document))));
            Module1.gcedAddCommand("TEST", "HOOKDOCS", () =>
            {
                Hook(dm.MdiActiveDocument);
                foreach (var hook in hooks)
                    hook.Key.AddEventHandler(dm, hook.Value);
            });
            // The script answers this point prompt with *Cancel*, so the document raises
            // CommandCancelled instead of CommandEnded.
            Module1.gcedAddCommand("TEST", "ASKPOINT", () => dm.MdiActiveDocument.Editor.GetPoint("\n点"));
            Module1.gcedAddCommand("TEST", "NEWDOC", () => Hook(dm.Add("Drawing2.dwg")));
            Module1.gcedAddCommand("TEST", "CLOSEDOC", () => dm.MdiActiveDocument.CloseAndDiscard());
            try
            {
                // Expected trace: NEWDOC creates D1 and makes it current. The first CLOSEDOC is
                // vetoed and ends normally on D1. The second closes D1 and reactivates D0. Neither
                // NEWDOC nor the second CLOSEDOC logs a CommandEnded.
                HostRun.Run("HOOKDOCS\nASKPOINT\n*Cancel*\nNEWDOC\nCLOSEDOC\nCLOSEDOC\n", out _);
            }
            finally
            {
                foreach (var hook in hooks)
                    hook.Key.RemoveEventHandler(dm, hook.Value);
            }
            Assert.Equal(new[]
            {
                "CommandEnded HOOKDOCS D0", "CommandCancelled ASKPOINT D0",
                "Created D1", "ToBeDeactivated D0", "ToBeActivated D1", "Activated D1", "BecameCurrent D1",
                "BeginDocumentClose D1", "CloseAborted D1", "CommandEnded CLOSEDOC D1",
                "BeginDocumentClose D1", "CloseWillStart D1", "ToBeDestroyed D1", "ToBeActivated D0", "Activated D0", "BecameCurrent D0"
            }, seen);
        }

        // カスタマイズに入ると開始、出ると終了
        [Fact]
        public void CustomizationModeEventsFollowTheChange()
        {
            var seen = new List<string>();
            EventHandler onBegin = (s, e) => seen.Add("Begin");
            EventHandler onEnd = (s, e) => seen.Add("End");
            Application.BeginCustomizationMode += onBegin;
            Application.EndCustomizationMode += onEnd;
            try
            {
                Application.OnCustomizationModeChange(true);
                Application.OnCustomizationModeChange(false);
            }
            finally
            {
                Application.BeginCustomizationMode -= onBegin;
                Application.EndCustomizationMode -= onEnd;
            }
            Assert.Equal(new[] { "Begin", "End" }, seen);
        }

        [Fact]
        public void TheHostRaisesTheApplicationEvents()
        {
            var seen = new List<string>();
            EventHandler onIdle = (s, e) => seen.Add("Idle");
            BeginDoubleClickEventHandler onDoubleClick = (s, e) => seen.Add("BeginDoubleClick " + e.Location);
            EventHandler onQuitWillStart = (s, e) => seen.Add("QuitWillStart");
            BeginQuitEventHandler onBeginQuit = (s, e) => seen.Add("BeginQuit");
            Application.Idle += onIdle;
            Application.BeginDoubleClick += onDoubleClick;
            Application.QuitWillStart += onQuitWillStart;
            Application.BeginQuit += onBeginQuit;
            try
            {
                // One Idle comes before the prompt that reads GMPOWEREDIT. The double click
                // reports the answered point with z 0, as (5,2,0). A second Idle comes before the
                // read that finds the input ended, and then QuitWillStart and BeginQuit follow.
                HostRun.Run("GMPOWEREDIT\n5,2\n", out _);
            }
            finally
            {
                Application.Idle -= onIdle;
                Application.BeginDoubleClick -= onDoubleClick;
                Application.QuitWillStart -= onQuitWillStart;
                Application.BeginQuit -= onBeginQuit;
            }
            Assert.Equal(new[] { "Idle", "BeginDoubleClick (5,2,0)", "Idle", "QuitWillStart", "BeginQuit" }, seen);
        }
    }
}
