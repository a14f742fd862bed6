/*
 * Holds one subentity, found through its full subentity path, that was picked by a single point,
 * and stores one descriptor by value. Because the descriptor is a struct, PickPoint returns a
 * copy, and nothing can change it after construction.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed class PickPointSelectedSubObject : SelectedSubObject
	{
		private PickPointDescriptor mDescriptor;

		public PickPointSelectedSubObject(FullSubentityPath path, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor descriptor)
			: base(path, method, gsMarker)
		{
			mDescriptor = descriptor;
		}

		public PickPointSelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker, PickPointDescriptor descriptor)
			: base(path, method, gsMarker)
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
