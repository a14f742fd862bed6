/*
 * Asks the user to pick an entity and, when allowed classes are listed, keeps asking until the
 * picked entity's class passes IsAllowed.
 */
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed partial class PromptEntityOptions
	{
		// 図形を拾い、許可されたクラスでなければ拒否メッセージを出して聞き直す
		internal override PromptResult DoIt()
		{
			while (true)
			{
				Module1.gcedInitGet(AllowNoneWorker ? 0 : Module1.RSG_NONULL, GlobalKeywords());
				int rc = Module1.gcedEntSel(PromptText(), out ObjectId id, out Point3d pickPoint);
				Module1.gcedGetInput(out string keyword);
				// Only a normal pick is checked; keywords, empty answers and cancels return at
				// once.
				if (rc == Module1.RTNORM && mAllowedClasses.Count > 0 && !IsAllowed(id))
				{
					Module1.gcutPrintf((mRejectMessage ?? "").TrimStart('\n') + System.Environment.NewLine);
					continue;
				}
				return new PromptEntityResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, id, pickPoint);
			}
		}

		private bool IsAllowed(ObjectId id)
		{
			using (var tr = id.Database.TransactionManager.StartTransaction())
			{
				RXClass entityClass = RXObject.GetClass(tr.GetObject(id, OpenMode.ForRead).GetType());
				foreach (AllowedClass allowed in mAllowedClasses)
				{
					// A class matches by equal DXF name, or, for a non-exact entry, when the
					// entity's class derives from it.
					if (allowed.ClassToMatch.DxfName == entityClass.DxfName || (!allowed.ExactMatch && entityClass.IsDerivedFrom(allowed.ClassToMatch)))
						return true;
				}
			}
			return false;
		}
	}
}
