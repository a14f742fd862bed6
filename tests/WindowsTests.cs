using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NordaRia.ApplicationServices;
using Xunit;
using Application = NordaRia.ApplicationServices.Application;

namespace Tests
{
    public class WindowsTests
    {
        [Fact]
        public void MainFrameIsAFormThatTheWindowCallsActOn()
        {
            var seen = new List<object>();
            Module1.gcedAddCommand("TEST", "FRAME", () =>
            {
                NordaRia.Windows.Window frame = Application.NonInPlaceMainWindow;
                var form = (Form)Control.FromHandle(frame.Handle);
                frame.Size = new Size(300, 200);
                frame.Visible = false;
                seen.AddRange(new object[] { form.Text, form.Size, frame.Visible });
                frame.Visible = true;
                var dialog = new Form();
                Application.ShowModelessDialog(dialog);
                seen.AddRange(new object[] { frame.Visible, dialog.Owner == form });
                dialog.Close();
            });
            HostRun.Run("FRAME\n", out _);
            Assert.Equal(new object[] { "Drawing1.dwg", new Size(300, 200), false, true, true }, seen);
        }
    }
}
