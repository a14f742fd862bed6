/*
 * Rollover event data. The constructor converts both native subentity paths through the Marshaler
 * into managed FullSubentityPath values. Picked is fixed after construction, while handlers may
 * replace Highlighted through its setter.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class RolloverEventArgs : EventArgs
	{
		FullSubentityPath mSubentPath, mHighlightPath;
		internal unsafe RolloverEventArgs(OdDbFullSubentPath* subEntityPath, OdDbFullSubentPath* highlightPath)
		{
			mSubentPath = Marshaler.CopyToManagedFullSubentityPath((IntPtr)subEntityPath);
			mHighlightPath = Marshaler.CopyToManagedFullSubentityPath((IntPtr)highlightPath);
		}

		public FullSubentityPath Picked
		{
			get { return mSubentPath; }
		}

		public FullSubentityPath Highlighted
		{
			get { return mHighlightPath; }
			set { mHighlightPath = value; }
		}
	}

}
