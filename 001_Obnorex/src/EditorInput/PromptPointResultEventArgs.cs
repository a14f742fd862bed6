using System;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Carries one PromptPointResult to event handlers; only internal code creates it.
	/// </summary>
	public sealed class PromptPointResultEventArgs : EventArgs
	{
		private PromptPointResult mResult;

		internal PromptPointResultEventArgs(PromptPointResult result)
		{
			this.mResult = result;
		}

		public PromptPointResult Result
		{
			get { return this.mResult; }
		}
	}
}
