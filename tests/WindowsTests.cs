/*
 * Checks how the main window and dialogs behave inside test commands run by the host: the main
 * frame as a WinForms form, dialog ownership, and hiding a dialog during point picks. Modal
 * dialogs close themselves through SelfClosing, so the run never waits for a user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NordaRia.ApplicationServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using Xunit;
using Application = NordaRia.ApplicationServices.Application;

namespace Tests
{
    public class WindowsTests
    {
        private static Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

        // 自分で閉じるダイアログ: 表示後のタイマーで動作を呼び（例外は seen へ）、DialogResult を OK にする
        private static Form SelfClosing(List<object> seen, Action tick)
        {
            var form = new Form();
            // A WinForms timer ticks on the UI thread's message loop, so the action runs only once
            // the modal dialog is showing.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Disposing the timer first stops further ticks, so the action runs once.
                timer.Dispose();
                try
                {
                    tick();
                }
                catch (Exception ex)
                {
                    // A failed assertion is kept in seen, where it shows up as an extra element in
                    // the final comparison.
                    seen.Add(ex);
                }
                // Setting DialogResult on a modal form closes it, and ShowModalDialog then returns
                // OK.
                form.DialogResult = DialogResult.OK;
            };
            timer.Start();
            return form;
        }

        [Fact]
        public void MainFrameIsAFormThatTheWindowCallsActOn()
        {
            var seen = new List<object>();
            Module1.gcedAddCommand("TEST", "FRAME", () =>
            {
                NordaRia.Windows.Window frame = Application.NonInPlaceMainWindow;
                var form = (Form)Control.FromHandle(frame.Handle);
                frame.Size = new Size(300, 200);
                frame.Location = new Point(20, 30);
                // The frame is hidden only for the read-back. It is shown again before the
                // modeless dialog opens, and the main form must own that dialog.
                frame.Visible = false;
                seen.AddRange(new object[] { form.Text, frame.Size, frame.Location, frame.Visible });
                frame.Visible = true;
                var dialog = new Form();
                Application.ShowModelessDialog(dialog);
                seen.AddRange(new object[] { frame.Visible, dialog.Owner == form });
                dialog.Close();
            });
            HostRun.Run("FRAME\n", out _);
            Assert.Equal(new object[] { "Drawing1.dwg", new Size(300, 200), new Point(20, 30), false, true, true }, seen);
        }

        [Fact]
        public void DialogsShownOverAHandleAreOwnedByItsWindow()
        {
            var seen = new List<object>();
            Module1.gcedAddCommand("TEST", "OWNED", () =>
            {
                var owner = new Form();
                owner.Show();
                Form modal = null;
                // modal is declared first so the tick can refer to it; the owner check runs while
                // the dialog is showing.
                modal = SelfClosing(seen, () => seen.Add(modal.Owner == owner));
                seen.Add(Application.ShowModalDialog(owner.Handle, modal));
                var modeless = new Form();
                Application.ShowModelessDialog(owner.Handle, modeless, false);
                seen.Add(modeless.Owner == owner);
                owner.Close();
            });
            HostRun.Run("OWNED\n", out _);
            Assert.Equal(new object[] { true, DialogResult.OK, true }, seen);
        }

        [Fact]
        public void DialogHidesWhileAPointIsPicked()
        {
            var seen = new List<object>();
            Module1.gcedAddCommand("TEST", "PICK", () =>
            {
                Form dialog = null;
                dialog = SelfClosing(seen, () =>
                {
                    // Both overloads hide the dialog while GetPoint reads 3,4 and then 5,6 from
                    // the script. After both scopes end, the dialog is visible again.
                    using (Ed.StartUserInteraction(dialog))
                        seen.AddRange(new object[] { dialog.Visible, Ed.GetPoint("\n点").Value });
                    using (Ed.StartUserInteraction(dialog.Handle))
                        seen.AddRange(new object[] { dialog.Visible, Ed.GetPoint("\n点").Value });
                    seen.Add(dialog.Visible);
                });
                Application.ShowModalDialog(dialog);
            });
            HostRun.Run("PICK\n3,4\n5,6\n", out _);
            Assert.Equal(new object[] { false, new Point3d(3, 4, 0), false, new Point3d(5, 6, 0), true }, seen);
        }
    }
}
