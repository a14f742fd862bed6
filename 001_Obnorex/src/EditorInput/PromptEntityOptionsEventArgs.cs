/*
 * Event data carrying entity prompt options. Only internal code can create it, and the options
 * reference cannot be replaced.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptEntityOptionsEventArgs : EventArgs
	{
		private PromptEntityOptions mOptions;

		public PromptEntityOptions Options => mOptions;

		internal PromptEntityOptionsEventArgs(PromptEntityOptions options)
		{
			mOptions = options;
		}
	}
}
