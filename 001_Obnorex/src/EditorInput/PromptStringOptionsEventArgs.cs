/*
 * Event data carrying string prompt options. Only internal code can create it, and the reference
 * cannot be replaced.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptStringOptionsEventArgs : EventArgs
	{
		private PromptStringOptions mOptions;

		public PromptStringOptions Options => mOptions;

		internal PromptStringOptionsEventArgs(PromptStringOptions options)
		{
			mOptions = options;
		}
	}
}
