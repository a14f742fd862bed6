using System;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// Event data raised when an entity prompt ends. It carries the result and a native selection
	/// set service pointer that is stored as given.
	/// </summary>
	public sealed class PromptForEntityEndingEventArgs : EventArgs, IDisposable
	{
		private PromptEntityResult mResult;

		private unsafe GcEdSelectionSetService* mpSelSetService;

		public PromptEntityResult Result => mResult;

		internal unsafe PromptForEntityEndingEventArgs(PromptEntityResult result, GcEdSelectionSetService* service)
		{
			mResult = result;
			mpSelSetService = service;
		}

		private void ReleaseSelectionSetService()
		{
		}

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseSelectionSetService();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize tells the runtime not to run a finalizer for this instance after
			// explicit disposal.
			GC.SuppressFinalize(this);
		}
	}
}
