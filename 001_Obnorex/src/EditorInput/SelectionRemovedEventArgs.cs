/*
 * Event data raised when objects are removed from a selection. It holds the flags, the current
 * selection and the removed objects wrapped from native id arrays, plus two native index arrays
 * kept as raw pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class SelectionRemovedEventArgs : EventArgs, IDisposable
	{
		private SelectionFlags mFlags;

		private SelectionSetDelayMarshalled mSelection;

		private SelectionSetDelayMarshalled mRemovedObjects;

		private unsafe OdIntArray* mpRemoveIndces;

		private unsafe OdInt32Array* m_pRemoveSubentIndeces;

		private unsafe GcEdSelectionSetService* mSelSetService;

		internal unsafe SelectionRemovedEventArgs(int ssgetFlags, GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet, OdDbObjectIdArray* subSelectionSet, OdIntArray* removeIndexes, OdInt32Array* removeSubentIndeces)
		{
			mFlags = (SelectionFlags)ssgetFlags;
			// Each native id array is wrapped only when it is non-null. Otherwise Selection or
			// RemovedObjects returns null, so handlers must check before use.
			if (selectionSet != null)
			{
				mSelection = new SelectionSetDelayMarshalled(selectionSet, service, false);
			}
			if (subSelectionSet != null)
			{
				// The removed objects are wrapped with the final argument true, while the
				// selection above uses false.
				mRemovedObjects = new SelectionSetDelayMarshalled(subSelectionSet, service, true);
			}
			// Both index pointers are stored as given, with no null check and no copy.
			mpRemoveIndces = removeIndexes;
			m_pRemoveSubentIndeces = removeSubentIndeces;
			mSelSetService = service;
		}

		public SelectionSet Selection => mSelection;

		public SelectionSet RemovedObjects => mRemovedObjects;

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
			// SuppressFinalize tells the runtime not to run a finalizer for this instance after
			// explicit disposal.
			GC.SuppressFinalize(this);
		}
	}
}
