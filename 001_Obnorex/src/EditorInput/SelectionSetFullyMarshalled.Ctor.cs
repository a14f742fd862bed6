/*
 * Holds a selection as an ArrayList of SelectedObject, built at once either from bare ids, each
 * marked NonGraphical, or from objects already built.
 */
using System.Collections;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	internal sealed partial class SelectionSetFullyMarshalled
	{
		internal SelectionSetFullyMarshalled(ObjectId[] ids)
		{
			mObjects = new ArrayList();
			foreach (ObjectId id in ids)
			{
				mObjects.Add(new SelectedObject(id, SelectionMethod.NonGraphical, 0));
			}
		}

		internal SelectionSetFullyMarshalled(SelectedObject[] selected)
		{
			mObjects = new ArrayList(selected);
		}
	}
}
