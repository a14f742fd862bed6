/*
 * Holds one object picked by a crossing or window selection, adding an array of pick point
 * descriptors to the base selected object record. The array starts null and is set only through
 * the internal SetPickPoints, so GetPickPoints returns null until that call.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed class CrossingOrWindowSelectedObject : SelectedObject
	{
		private PickPointDescriptor[] mDescriptor;

		public CrossingOrWindowSelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker)
			: base(id, method, gsMarker)
		{
		}

		public CrossingOrWindowSelectedObject(ObjectId id, SelectionMethod method, int gsMarker)
			: base(id, method, gsMarker)
		{
		}

		public PickPointDescriptor[] GetPickPoints()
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

		internal void SetPickPoints(PickPointDescriptor[] value)
		{
			mDescriptor = value;
		}
	}
}
