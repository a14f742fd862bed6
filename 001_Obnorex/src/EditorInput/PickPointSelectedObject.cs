/*
 * Holds one object picked by a single pick point and stores one descriptor by value. Because the
 * descriptor is a struct, PickPoint returns a copy, and nothing can change it after construction.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed class PickPointSelectedObject : SelectedObject
	{
		private PickPointDescriptor mDescriptor;

		public PickPointSelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor descriptor)
			: base(id, method, gsMarker)
		{
			mDescriptor = descriptor;
		}

		public PickPointSelectedObject(ObjectId id, SelectionMethod method, int gsMarker, PickPointDescriptor descriptor)
			: base(id, method, gsMarker)
		{
			mDescriptor = descriptor;
		}

		public sealed override string ToString()
		{
			return ToString(null);
		}

		public sealed override string ToString(IFormatProvider provider)
		{
			// The descriptor's own ToString output is added after the base text.
			return base.ToString(provider) + string.Format("{0}", mDescriptor);
		}

		public PickPointDescriptor PickPoint => mDescriptor;
	}
}
