using System;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Carries one PromptPointOptions to event handlers; only internal code creates it.
	/// </summary>
	public sealed class PromptPointOptionsEventArgs : EventArgs
	{
		private PromptPointOptions mOptions;

		internal PromptPointOptionsEventArgs(PromptPointOptions options)
		{
			this.mOptions = options;
		}

		public PromptPointOptions Options
		{
			get { return this.mOptions; }
		}
	}
}
