using System.Collections.Generic;
using System.Linq;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    public sealed partial class PromptSelectionOptions
	{
		// 図形を選ぶ（点・ALL・空入力で終わり）。フィルタに合わない図形は除く
		internal PromptSelectionResult Select(SelectionFilter filter)
		{
			string message = string.IsNullOrEmpty(mMsgAdding) ? "オブジェクトを選択: " : mMsgAdding.TrimStart('\n') + ": ";
			int rc = Module1.gcedSSGet(message, out List<KeyValuePair<ObjectId, Point3d?>> picked);
			if (rc != Module1.RTNORM)
				return new PromptSelectionResult((PromptStatus)rc, null);
			var selected = new List<SelectedObject>();
			foreach (var p in picked.Where(p => Editor.MatchesFilter(p.Key, filter)))
			{
				if (mbAllowDuplicates || !selected.Any(s => s.ObjectId == p.Key))
					selected.Add(p.Value.HasValue
						? new PickPointSelectedObject(p.Key, SelectionMethod.PickPoint, 0, new PickPointDescriptor(PickPointKind.InfiniteLine, p.Value.Value, Vector3d.ZAxis))
						: new SelectedObject(p.Key, SelectionMethod.NonGraphical, 0));
				if (mbSingleOnly)
					break;
			}
			if (selected.Count == 0)
				return new PromptSelectionResult(PromptStatus.Error, null);
			return new PromptSelectionResult(PromptStatus.OK, new SelectionSetFullyMarshalled(selected.ToArray()));
		}
	}
}
