/*
 * Event data for text typed during a selection. It copies the native input into a string and lets
 * handlers set an error message and the objects to use.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed partial class SelectionTextInputEventArgs : EventArgs
	{
		private string mMsg;

		private string mInput;

		private ObjectId[] mIds;

		internal unsafe SelectionTextInputEventArgs(char* input)
		{
			mInput = new string(input);
		}

		public void SetErrorMessage(string errorMessage)
		{
			mMsg = errorMessage;
		}

		public void AddObjects(ObjectId[] ids)
		{
			// Each call replaces the earlier ids rather than adding to them.
			mIds = ids;
		}

		public string Input => mInput;
	}
}
