/*
 * Wraps an array of typed values used as a selection filter. The native constructor converts a
 * result buffer chain, and the public constructor keeps the caller's array reference as given.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class SelectionFilter
	{
		private TypedValue[] mValue;

		internal unsafe SelectionFilter(resbuf* buf)
		{
			mValue = Marshaler.GdsResbufToTypedValues(new IntPtr(buf));
		}

		public SelectionFilter(TypedValue[] value)
		{
			mValue = value;
		}

		public TypedValue[] GetFilter()
		{
			return mValue;
		}
	}
}
