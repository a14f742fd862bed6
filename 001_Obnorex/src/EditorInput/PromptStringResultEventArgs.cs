/*
 * Event data carrying the outcome of a string prompt as a general PromptResult.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptStringResultEventArgs : EventArgs
	{
		private PromptResult mResult;

		public PromptResult Result => mResult;

		internal PromptStringResultEventArgs(PromptResult result)
		{
			mResult = result;
		}
	}
}
