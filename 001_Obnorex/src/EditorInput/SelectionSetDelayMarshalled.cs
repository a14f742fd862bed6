/*
 * Selection set over an id array and a native selection set service pointer, enumerated through
 * SelectedObjectEnumerator. Disposing clears both fields, after which Count throws because mIds is
 * null.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	internal sealed partial class SelectionSetDelayMarshalled : SelectionSet, IDisposable
	{
		private unsafe GcEdSelectionSetService* mSelSetService;

		private ObjectId[] mIds;

		private bool mbIsSubSelectionIndex;

		public sealed override IEnumerator GetEnumerator()
		{
			return new SelectedObjectEnumerator(this);
		}

		public sealed override ObjectId[] GetObjectIds()
		{
			// Returns the internal array itself, not a copy, so callers share it with the set.
			return mIds;
		}

		public sealed override int Count => mIds.Length;

		private unsafe void ReleaseResources()
		{
			mIds = null;
			mSelSetService = null;
		}

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
