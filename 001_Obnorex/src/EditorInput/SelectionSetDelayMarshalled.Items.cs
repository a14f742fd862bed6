/*
 * Wraps a native id array for a selection and walks any selection set by index. The ids are copied
 * into a managed array once, in the constructor. Each indexed access builds a fresh
 * SelectedObject, whose method depends on the sub-selection flag.
 */
using System.Collections;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	internal sealed partial class SelectionSetDelayMarshalled
	{
		internal unsafe SelectionSetDelayMarshalled(OdDbObjectIdArray* ids, GcEdSelectionSetService* service, bool isSubSelectionIndex)
		{
			mIds = ReadIds(ids);
			mSelSetService = service;
			mbIsSubSelectionIndex = isSubSelectionIndex;
		}

		// ネイティブの ID 配列（要素は 32 ビットの ID ポインタ）を読む
		internal static unsafe ObjectId[] ReadIds(OdDbObjectIdArray* ids)
		{
			// The count is the byte span from begin to end divided by four; a 12-byte span gives
			// three ids.
			ObjectId[] result = new ObjectId[((byte*)Module1.ObjectIdArrayEndNonConst(ids) - (byte*)Module1.ObjectIdArrayBeginNonConst(ids)) / 4];
			for (int i = 0; i < result.Length; i++)
				result[i] = new ObjectId(Module1.ObjectIdStubPointer(Module1.ObjectIdArrayGetPtrAt(ids, i)));
			return result;
		}

		// 選択の中身は要るときに選択セットのサービスから読む
		public override SelectedObject this[int index] => new SelectedObject(mIds[index], mbIsSubSelectionIndex ? SelectionMethod.SubEntity : SelectionMethod.NonGraphical, 0);
	}

	internal sealed class SelectedObjectEnumerator : IEnumerator
	{
		private readonly SelectionSet mSet;
		/// <summary>
		/// Starts before the first item, so the first MoveNext lands on index 0; Reset returns
		/// here.
		/// </summary>
		private int mIndex = -1;

		internal SelectedObjectEnumerator(SelectionSet set)
		{
			mSet = set;
		}

		public object Current => mSet[mIndex];

		public bool MoveNext()
		{
			return ++mIndex < mSet.Count;
		}

		public void Reset()
		{
			mIndex = -1;
		}
	}
}
