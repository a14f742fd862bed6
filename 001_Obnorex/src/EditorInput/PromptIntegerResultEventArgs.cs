using System;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Carries one PromptIntegerResult to event handlers; only internal code creates it.
	/// </summary>
	public sealed class PromptIntegerResultEventArgs : EventArgs
	{
		private PromptIntegerResult mResult;

		internal PromptIntegerResultEventArgs(PromptIntegerResult result)
		{
			this.mResult = result;
		}

		public PromptIntegerResult Result
		{
			get { return this.mResult; }
		}
	}
}
