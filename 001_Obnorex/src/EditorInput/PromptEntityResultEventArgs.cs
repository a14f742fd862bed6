/*
 * Event data carrying an entity prompt result. Only internal code can create it, and the reference
 * cannot be replaced.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptEntityResultEventArgs : EventArgs
	{
		private PromptEntityResult mResult;

		public PromptEntityResult Result => mResult;

		internal PromptEntityResultEventArgs(PromptEntityResult result)
		{
			mResult = result;
		}
	}
}
