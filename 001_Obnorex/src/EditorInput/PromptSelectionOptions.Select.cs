/*
 * Runs one interactive selection through the native ssget and turns its picks into a prompt
 * result. The keyword and other-input callbacks are set only while gcedSSGet runs. Each candidate
 * id is kept only if Editor.MatchesFilter accepts it.
 */
using System.Collections.Generic;
using System.Linq;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    public sealed partial class PromptSelectionOptions
	{
		// 図形を選ぶ（点・ALL・空入力で終わり）。フィルタに合う図形だけ。ssget のモード ":S" は一度で終わり、":D" は重複を許す。
		// キーワードは KeywordInput に、その他の文字は UnknownInput に渡す（ハンドラのあるときだけ）
		internal unsafe PromptSelectionResult Select(SelectionFilter filter)
		{
			// With no adding message, the default prompt is used; otherwise leading newlines are
			// stripped and a colon is appended.
			string message = string.IsNullOrEmpty(mMsgAdding) ? "オブジェクトを選択: " : mMsgAdding.TrimStart('\n') + ": ";
			Module1.gcedInitGet(0, mKeywords.InitGetKeywords());
			Module1.gcedSSSetKwordCallbackPtr(mKeywordInputEvent != null ? keywordCallback : (SSSetCallback)null);
			Module1.gcedSSSetOtherCallbackPtr(mUnknownInputEvent != null ? unknownCallback : (SSSetCallback)null);
			int rc = Module1.gcedSSGet((mbSingleOnly ? ":S" : "") + (mbAllowDuplicates ? ":D" : ""), message, id => Editor.MatchesFilter(id, filter),
				out List<KeyValuePair<ObjectId, Point3d?>> picked);
			// Clearing both callbacks after the call keeps a later selection from calling these
			// options' handlers.
			Module1.gcedSSSetKwordCallbackPtr(null);
			Module1.gcedSSSetOtherCallbackPtr(null);
			// Any code other than RTNORM is cast straight to a status and carries no set.
			if (rc != Module1.RTNORM)
				return new PromptSelectionResult((PromptStatus)rc, null);
			return new PromptSelectionResult(PromptStatus.OK, new SelectionSetFullyMarshalled(picked.Select(p => p.Value.HasValue
				? new PickPointSelectedObject(p.Key, SelectionMethod.PickPoint, 0, new PickPointDescriptor(PickPointKind.InfiniteLine, p.Value.Value, Vector3d.ZAxis))
				: new SelectedObject(p.Key, SelectionMethod.NonGraphical, 0)).ToArray()));
		}
	}
}
