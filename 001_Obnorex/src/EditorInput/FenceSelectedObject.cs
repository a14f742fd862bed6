/*
 * Holds one object picked by a fence selection, together with the descriptors passed to the
 * constructor. GetIntersectionPoints returns that same array reference, with no copy made, so
 * later changes to the caller's array show through.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed class FenceSelectedObject : SelectedObject
	{
		private PickPointDescriptor[] mDescriptor;

		public FenceSelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor[] descriptors)
			: base(id, method, gsMarker)
		{
			mDescriptor = descriptors;
		}

		public FenceSelectedObject(ObjectId id, SelectionMethod method, int gsMarker, PickPointDescriptor[] descriptors)
			: base(id, method, gsMarker)
		{
			mDescriptor = descriptors;
		}

		public PickPointDescriptor[] GetIntersectionPoints()
		{
			return mDescriptor;
		}

		public sealed override string ToString()
		{
			return ToString(null);
		}

		public sealed override string ToString(IFormatProvider provider)
		{
			// The array goes through a {0} format, so this text shows the array's type name, not
			// each descriptor.
			return base.ToString(provider) + string.Format("{0}", mDescriptor);
		}
	}
}
