using System;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Carries one PromptKeywordOptions to event handlers; only internal code creates it.
	/// </summary>
	public sealed class PromptKeywordOptionsEventArgs : EventArgs
	{
		private PromptKeywordOptions mOptions;

		internal PromptKeywordOptionsEventArgs(PromptKeywordOptions options)
		{
			this.mOptions = options;
		}

		public PromptKeywordOptions Options
		{
			get { return this.mOptions; }
		}
	}
}
