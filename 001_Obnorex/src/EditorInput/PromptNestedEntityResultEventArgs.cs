/*
 * Event data carrying a nested entity prompt result. Only internal code can create it, and the
 * reference cannot be replaced.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptNestedEntityResultEventArgs : EventArgs
	{
		private PromptNestedEntityResult mResult;

		public PromptNestedEntityResult Result => mResult;

		internal PromptNestedEntityResultEventArgs(PromptNestedEntityResult result)
		{
			mResult = result;
		}
	}
}
