using System.Collections;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	internal sealed partial class SelectionSetFullyMarshalled : SelectionSet
	{
		private ArrayList m_imp;

		public sealed override IEnumerator GetEnumerator()
		{
			return m_imp.GetEnumerator();
		}

		public sealed override ObjectId[] GetObjectIds()
		{
			ObjectId[] array = new ObjectId[Count];
			for (int i = 0; i < Count; i++)
			{
				ObjectId objectId = ((SelectedObject)m_imp[i]).ObjectId;
				ref ObjectId reference = ref array[i];
				reference = objectId;
			}
			return array;
		}

		public override SelectedObject this[int index] => (SelectedObject)m_imp[index];

		public sealed override int Count => m_imp.Count;
	}
}
