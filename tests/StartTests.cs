/*
 * Checks that loading the plugin hooks exactly one lock-mode handler for the session and removes
 * it afterwards. It also checks that typed commands run, and that unknown ones are reported.
 */
using System;
using System.Reflection;
using NordaRia.ApplicationServices;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        private static int LockModeHandlers()
        {
            // Reads the event's private backing field; a null delegate counts as zero handlers.
            var field = typeof(DocumentCollection).GetField("DocumentLockModeChanged", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((Delegate)field.GetValue(Application.DocumentManager))?.GetInvocationList().Length ?? 0;
        }

        [Fact]
        public void PluginLoadsHooksTheLockEventAndRunsTypedCommands()
        {
            int whileRunning = -1;
            Module1.gcedAddCommand("TEST", "PROBE", () => whileRunning = LockModeHandlers());
            HostRun.Run("LINE\n0,0\n100,0\n\nPROBE\nLIST\nNOSUCH\n", out string output);
            Assert.Equal(1, whileRunning);
            Assert.Equal(0, LockModeHandlers());
            Assert.Contains("from (0,0) to (100,0) Length=100", output);
            Assert.Contains("不明なコマンド \"NOSUCH\"", output);
        }
    }
}
