/*
 * Selection set held as a managed list of SelectedObject items. GetObjectIds builds a fresh array
 * of each item's id in list order, so changing that array leaves the set unchanged.
 */
using System.Collections;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	internal sealed partial class SelectionSetFullyMarshalled : SelectionSet
	{
		private ArrayList mObjects;

		public sealed override IEnumerator GetEnumerator()
		{
			return mObjects.GetEnumerator();
		}

		public sealed override ObjectId[] GetObjectIds()
		{
			ObjectId[] array = new ObjectId[Count];
			for (int i = 0; i < Count; i++)
			{
				array[i] = ((SelectedObject)mObjects[i]).ObjectId;
			}
			return array;
		}

		public override SelectedObject this[int index] => (SelectedObject)mObjects[index];

		public sealed override int Count => mObjects.Count;
	}
}
