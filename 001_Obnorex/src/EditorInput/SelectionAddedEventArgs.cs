/*
 * Event data raised when objects are added to a selection. The native integer flags are cast to
 * SelectionFlags, and the current selection and the added objects are each wrapped from a native
 * id array, using the same service pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class SelectionAddedEventArgs : EventArgs, IDisposable
	{
		private SelectionFlags mFlags;

		private SelectionSetDelayMarshalled mAddedObjects;

		private SelectionSetDelayMarshalled mSelection;

		private unsafe GcEdSelectionSetService* mSelSetService;

		internal unsafe SelectionAddedEventArgs(int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, OdDbObjectIdArray* subSelectionSet)
		{
			mFlags = (SelectionFlags)ssgetFlags;
			// A null native array leaves the matching property null, so handlers must check
			// Selection and AddedObjects before they use them.
			if (selectionSet != null)
			{
				mSelection = new SelectionSetDelayMarshalled(selectionSet, service, false);
			}
			if (subSelectionSet != null)
			{
				// The added objects are wrapped with the final argument true, while the selection
				// above uses false.
				mAddedObjects = new SelectionSetDelayMarshalled(subSelectionSet, service, true);
			}
			mSelSetService = service;
		}

		public void AddSubEntity(SelectedSubObject value)
		{
		}

		public SelectionSet AddedObjects => mAddedObjects;

		public SelectionSet Selection => mSelection;

		public SelectionFlags Flags => mFlags;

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
			GC.SuppressFinalize(this);
		}
	}
}
