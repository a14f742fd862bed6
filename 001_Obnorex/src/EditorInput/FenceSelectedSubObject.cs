/*
 * Holds one subentity picked by a fence selection, together with the descriptors passed to the
 * constructor. GetIntersectionPoints returns that same array reference, with no copy made, so
 * later changes to the caller's array show through here.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed class FenceSelectedSubObject : SelectedSubObject
	{
		private PickPointDescriptor[] mDescriptor;

		public FenceSelectedSubObject(FullSubentityPath path, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor[] descriptors)
			: base(path, method, gsMarker)
		{
			mDescriptor = descriptors;
		}

		public FenceSelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker, PickPointDescriptor[] descriptors)
			: base(path, method, gsMarker)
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
