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
    }
}
