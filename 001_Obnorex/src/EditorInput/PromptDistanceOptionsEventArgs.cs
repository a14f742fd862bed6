/*
 * Event data that hands a PromptDistanceOptions to handlers through its Options property, set at
 * construction.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class PromptDistanceOptionsEventArgs : EventArgs
	{
		private PromptDistanceOptions mOptions;

		internal PromptDistanceOptionsEventArgs(PromptDistanceOptions options)
		{
			this.mOptions = options;
		}

		public PromptDistanceOptions Options
		{
			get { return this.mOptions; }
		}
	}
}
