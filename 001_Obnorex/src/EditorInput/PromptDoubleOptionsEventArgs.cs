using System;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Carries one PromptDoubleOptions to event handlers; only internal code creates it.
	/// </summary>
	public sealed class PromptDoubleOptionsEventArgs : EventArgs
	{
		private PromptDoubleOptions mOptions;

		internal PromptDoubleOptionsEventArgs(PromptDoubleOptions options)
		{
			this.mOptions = options;
		}

		public PromptDoubleOptions Options
		{
			get { return this.mOptions; }
		}
	}
}
