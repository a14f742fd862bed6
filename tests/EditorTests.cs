using System;
using System.Collections.Generic;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        private static Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

        [Fact]
        public void TypedLocalKeywordGivesTheGlobalName()
        {
            var answers = new List<string>();
            Module1.gcedAddCommand("TEST", "IRO", () =>
            {
                var options = new PromptKeywordOptions("\n色");
                options.Keywords.Add("Red", "Aka");
                options.Keywords.Add("Blue", "Ao");
                for (int i = 0; i < 3; i++)
                    answers.Add(Ed.GetKeywords(options).StringResult);
            });
            HostRun.Run("IRO\naka\nao\n_red\n", out string output);
            Assert.Equal(new[] { "Red", "Blue", "Red" }, answers);
            Assert.Contains("色 [Aka/Ao]: ", output);
        }
    }
}

