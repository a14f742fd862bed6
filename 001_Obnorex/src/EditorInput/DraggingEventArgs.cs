/*
 * Wraps one prompt string for event handlers, stored as given, null included.
 */
using System;

namespace NordaRia.EditorInput
{
	public sealed class DraggingEventArgs : EventArgs
	{
		private string mPrompt;
		
		public DraggingEventArgs(string prompt)
		{
			mPrompt = prompt;
		}
		
		public string Prompt
		{
			get
			{
				return mPrompt;
			}
		}
	}
}
