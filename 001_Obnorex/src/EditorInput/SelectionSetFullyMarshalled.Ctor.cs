using System.Collections;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	internal sealed partial class SelectionSetFullyMarshalled
	{
		internal SelectionSetFullyMarshalled(ObjectId[] ids)
		{
			m_imp = new ArrayList();
			foreach (ObjectId id in ids)
			{
				m_imp.Add(new SelectedObject(id, SelectionMethod.NonGraphical, 0));
			}
		}

		internal SelectionSetFullyMarshalled(SelectedObject[] selected)
		{
			m_imp = new ArrayList(selected);
		}
	}
}
