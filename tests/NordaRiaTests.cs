/*
 * Registers test commands whose bodies drive the editor's prompts, document locks and events, then
 * runs the host with a script that answers them. What the bodies record is compared after the run.
 * Ed looks up the active document's editor on each use.
 */
using System.Collections.Generic;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using Xunit;

namespace Tests
{
    public class NordaRiaTests
    {
        private static Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

        [Fact]
        public void PromptsTakeKeywordsDefaultsLimitsAndCancel()
        {
            var answers = new List<object>();
            Module1.gcedAddCommand("TEST", "ASK", () =>
            {
                var yesNo = new PromptKeywordOptions("\n続けますか");
                yesNo.Keywords.Add("Yes");
                yesNo.Keywords.Add("No");
                yesNo.Keywords.Default = "No";
                answers.Add(Ed.GetKeywords(yesNo).StringResult);
                answers.Add(Ed.GetKeywords(yesNo).StringResult);
                answers.Add(Ed.GetDouble(new PromptDoubleOptions("\n値") { DefaultValue = 5, UseDefaultValue = true }).Value);
                answers.Add(Ed.GetDouble(new PromptDoubleOptions("\n値")).Value);
                answers.Add(Ed.GetInteger(new PromptIntegerOptions("\n数", "", 1, 3)).Value);
                answers.Add(Ed.GetPoint("\n点").Status);
            });
            // Trace: y matches keyword Yes; a blank takes the default No; a blank takes the
            // default 5; abc is refused and 2.5 accepted; 7 lies outside 1–3 and 2 is accepted;
            // *Cancel* cancels the point prompt.
            HostRun.Run("ASK\ny\n\n\nabc\n2.5\n7\n2\n*Cancel*\n", out string output);
            Assert.Equal(new object[] { "Yes", "No", 5.0, 2.5, 2, PromptStatus.Cancel }, answers);
            Assert.Contains("続けますか [Yes/No] <No>: ", output);
            Assert.Contains("無効な入力です。", output);
            Assert.Contains("1 から 3 までの整数を入力してください。", output);
        }

        [Fact]
        public void VetoedLockFailsAndAReleasedLockIsAnnounced()
        {
            var names = new List<string>();
            var vetoed = new List<string>();
            DocumentLockModeChangedEventHandler onChanged = (s, e) =>
            {
                names.Add(e.GlobalCommandName);
                if (e.GlobalCommandName == "NO")
                    e.Veto();
            };
            DocumentLockModeChangeVetoedEventHandler onVetoed = (s, e) => vetoed.Add(e.GlobalCommandName);
            Module1.gcedAddCommand("TEST", "LOCKS", () =>
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                // The changed handler vetoes NO, so the lock throws, the vetoed event fires and
                // the mode stays NotLocked.
                Assert.Throws<NordaRia.Runtime.Exception>(() => doc.LockDocument(DocumentLockMode.Write, "NO", "NO", false));
                Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode(false));
                // Disposing this lock raises the changed event again, with the name prefixed by #.
                using (doc.LockDocument(DocumentLockMode.Write, "YES", "YES", false))
                    Assert.Equal(DocumentLockMode.Write, doc.LockMode(false));
            });
            Application.DocumentManager.DocumentLockModeChanged += onChanged;
            Application.DocumentManager.DocumentLockModeChangeVetoed += onVetoed;
            try
            {
                HostRun.Run("LOCKS\n", out _);
            }
            finally
            {
                // Handlers are removed even when the run fails, because the document manager
                // outlives this test.
                Application.DocumentManager.DocumentLockModeChanged -= onChanged;
                Application.DocumentManager.DocumentLockModeChangeVetoed -= onVetoed;
            }
            Assert.Equal(new[] { "NO", "YES", "#YES" }, names);
            Assert.Equal(new[] { "NO" }, vetoed);
        }

        [Fact]
        public void EditorEventsFollowTheCommandLine()
        {
            var seen = new List<string>();
            Module1.gcedAddCommand("TEST", "HOOK", () =>
            {
                // These handlers are attached while HOOK runs, so the first idle is the one after
                // HOOK ends.
                Ed.EnteringQuiescentState += (s, e) => seen.Add("idle");
                Ed.PromptingForPoint += (s, e) => seen.Add(e.Options.Message);
                Ed.PromptedForPoint += (s, e) => seen.Add(e.Result.Status + " " + e.Result.Value.X);
            });
            HostRun.Run("HOOK\nLINE\n7,0\n\n", out _);
            // LINE asks for the start point, where 7,0 gives OK with X 7, then for the next point,
            // where the blank answer gives None with X 0; idle follows when LINE ends.
            Assert.Equal(new[] { "idle", "始点を指定: ", "OK 7", "次の点を指定: ", "None 0", "idle" }, seen);
        }
    }
}
