/*
 * Abstract collection of selected objects. Subclasses supply the ids, enumeration, Count and
 * indexing, and this base builds copying and text on top of them. FromObjectIds returns null for a
 * null array and otherwise a fully marshalled set.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public abstract class SelectionSet : ICollection
	{
		public abstract ObjectId[] GetObjectIds();

		public abstract IEnumerator GetEnumerator();

		public abstract int Count
		{
			get;
		}

		public abstract SelectedObject this[int index]
		{
			get;
		}

		void ICollection.CopyTo(Array a, int index)
		{
			// Writes Count items starting at index in the target. A target that is too short
			// throws once SetValue goes past its bounds.
			for (int i = 0; i < Count; i++)
			{
				a.SetValue(this[i], i + index);
			}
		}

		public void CopyTo(SelectedObject[] array, int index)
		{
			for (int i = 0; i < Count; i++)
			{
				// Each item goes to position i + index, so index 2 with three items fills slots 2,
				// 3 and 4.
				array[i + index] = this[i];
			}
		}

		public static SelectionSet FromObjectIds(ObjectId[] ids)
		{
			if (ids == null)
			{
				return null;
			}
			return new SelectionSetFullyMarshalled(ids);
		}

		public override string ToString()
		{
			return ToString(null);
		}

		public string ToString(IFormatProvider provider)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("(");
			for (int i = 0; i < Count; i++)
			{
				// Each item's text is added with no separator between items.
				stringBuilder.Append(this[i].ToString());
			}
			stringBuilder.Append(")");
			return stringBuilder.ToString();
		}

		public bool IsSynchronized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		/// <summary>
		/// IsSynchronized is false and SyncRoot is null, so callers cannot lock on this collection
		/// through ICollection.
		/// </summary>
		public object SyncRoot => null;
	}
}
