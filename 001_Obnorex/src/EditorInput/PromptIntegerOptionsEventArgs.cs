using System;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Carries one PromptIntegerOptions to event handlers; only internal code creates it.
	/// </summary>
	public sealed class PromptIntegerOptionsEventArgs : EventArgs
	{
		private PromptIntegerOptions mOptions;

		internal PromptIntegerOptionsEventArgs(PromptIntegerOptions options)
		{
			this.mOptions = options;
		}

		public PromptIntegerOptions Options
		{
			get { return this.mOptions; }
		}
	}
}
