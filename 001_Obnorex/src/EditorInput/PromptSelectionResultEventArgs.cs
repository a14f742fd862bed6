/*
 * Event data that carries a selection prompt result, set at construction and exposed read-only
 * through Result.
 */
using System;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
    public sealed class PromptSelectionResultEventArgs : EventArgs
    {
        internal PromptSelectionResultEventArgs(PromptSelectionResult result)
        {
            mResult = result;
        }

        public PromptSelectionResult Result
        {
            get { return mResult; }
        }

        private PromptSelectionResult mResult;
    }
}
