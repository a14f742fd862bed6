/*
 * Holds one subentity picked by a crossing or window selection, adding an array of pick point
 * descriptors to the base subentity record. The array starts null and is set only through the
 * internal SetPickPoints, so GetPickPoints returns null until that call is made.
 */
using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed class CrossingOrWindowSelectedSubObject : SelectedSubObject
	{
		private PickPointDescriptor[] mDescriptor;

		public CrossingOrWindowSelectedSubObject(FullSubentityPath path, SelectionMethod method, IntPtr gsMarker)
			: base(path, method, gsMarker)
		{
		}

		public CrossingOrWindowSelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker)
			: base(path, method, gsMarker)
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
