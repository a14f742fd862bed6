/*
 * Base record for one selected object: id, selection method, graphics marker, optional details and
 * optional subentity selections. The first two constructors fill the method and the marker. The
 * third fills only the id and the subselections, which leaves the method at its default and the
 * marker at zero.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public class SelectedObject
	{
		private int mGsMarker;

		private ObjectId mId;

		private SelectionMethod mMethod;

		private SelectionDetails mDetails;

		private SelectedSubObject[] mSubentities;

		public SelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker)
		{
			// The pointer is read as a 64-bit value and then cast to int for storage.
			mGsMarker = (int)gsMarker.ToInt64();
			mId = id;
			mMethod = method;
		}

		public SelectedObject(ObjectId id, SelectionMethod method, int gsMarker)
		{
			mGsMarker = gsMarker;
			mId = id;
			mMethod = method;
		}

		public SelectedObject(ObjectId id, SelectedSubObject[] subSelections)
		{
			mId = id;
			mSubentities = subSelections;
		}

		public SelectedSubObject[] GetSubentities()
		{
			return mSubentities;
		}

		public override string ToString()
		{
			return ToString(null);
		}

		public virtual string ToString(IFormatProvider provider)
		{
			// A null details value or a null subentity array formats as empty text. An array that
			// is set shows its type name.
			return string.Format("{0}, {1}, {2}, {3}, {4}", mMethod, mGsMarker, mId, mDetails, mSubentities);
		}

		public SelectionDetails OptionalDetails
		{
			get
			{
				return mDetails;
			}
			set
			{
				mDetails = value;
			}
		}

		public int GraphicsSystemMarker => mGsMarker;

		/// <summary>
		/// Builds a new pointer from the stored int, so both marker properties show the same 32-bit
		/// value.
		/// </summary>
		public IntPtr GraphicsSystemMarkerPtr => new IntPtr(mGsMarker);

		public SelectionMethod SelectionMethod
		{
			get
			{
				return mMethod;
			}
			set
			{
				mMethod = value;
			}
		}

		public ObjectId ObjectId => mId;
	}
}
