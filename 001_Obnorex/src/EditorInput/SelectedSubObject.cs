/*
 * Record for one selected subentity, found through its full subentity path, with a selection
 * method, a graphics marker and optional details. Unlike SelectedObject, every property here is
 * read-only, so a record stays as built. The IntPtr constructor reads the marker as 64 bits and
 * casts it to int.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public class SelectedSubObject
	{
		private FullSubentityPath mPath;

		private SelectionMethod mMethod;

		private SelectionDetails mDetails;

		private int mGsMarker;

		public SelectedSubObject(FullSubentityPath path, SelectionMethod method, IntPtr gsMarker)
		{
			mPath = path;
			mMethod = method;
			mGsMarker = (int)gsMarker.ToInt64();
		}

		public SelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker)
		{
			mPath = path;
			mMethod = method;
			mGsMarker = gsMarker;
		}

		public override string ToString()
		{
			return ToString(null);
		}

		public virtual string ToString(IFormatProvider provider)
		{
			return string.Format("{0}, {1}, {2}, {3}", mMethod, mGsMarker, mDetails, mPath);
		}

		public int GraphicsSystemMarker => mGsMarker;

		/// <summary>
		/// Builds a new pointer from the stored int, so both marker properties show the same value.
		/// </summary>
		public IntPtr GraphicsSystemMarkerPtr => new IntPtr(mGsMarker);

		public SelectionDetails OptionalDetails => mDetails;

		public SelectionMethod SelectionMethod => mMethod;

		public FullSubentityPath FullSubentityPath => mPath;
	}
}
