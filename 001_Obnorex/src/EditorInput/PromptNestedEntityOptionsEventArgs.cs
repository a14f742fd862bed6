/*
 * Event data carrying nested entity prompt options. Only internal code can create it, and the
 * reference cannot be replaced.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptNestedEntityOptionsEventArgs : EventArgs
	{
		private PromptNestedEntityOptions mOptions;

		public PromptNestedEntityOptions Options => mOptions;

		internal PromptNestedEntityOptionsEventArgs(PromptNestedEntityOptions options)
		{
			mOptions = options;
		}
	}
}
