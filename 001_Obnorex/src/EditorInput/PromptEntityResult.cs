/*
 * Result of an entity prompt: the base keeps the status and keyword, and this class adds the
 * picked object id and the pick point. One constructor converts native pointers, and the other
 * takes managed values that are ready to use.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public class PromptEntityResult : PromptResult
	{
		private ObjectId mValue;

		private Point3d mPickPoint;

		public override string ToString()
		{
			return ToString(null);
		}

		public override string ToString(IFormatProvider provider)
		{
			return base.ToString(provider) + string.Format("({0},), {1}", mValue, mPickPoint);
		}

		public Point3d PickedPoint => mPickPoint;

		public ObjectId ObjectId => mValue;

		internal unsafe PromptEntityResult(Oda.PromptStatus returnStatus, OdDbObjectId* entPicked, OdGePoint3d* pickPoint, char* pKeyword)
			: base(returnStatus, pKeyword)
		{
			// The native id is turned into an IntPtr through Module1 before it is wrapped as an
			// ObjectId.
			IntPtr objType = (IntPtr)Module1.ObjectIdStubPointer(entPicked);
			mValue = new ObjectId(objType);
			// Reads three consecutive doubles at byte offsets 0, 8 and 16 of the native point and
			// uses them in order as the three coordinates.
			mPickPoint = new Point3d(*(double*)pickPoint, *(double*)((byte*)pickPoint + 8), *(double*)((byte*)pickPoint + 16));
		}

		internal PromptEntityResult(PromptStatus status, string result, ObjectId value, Point3d pickPoint)
			: base(status, result)
		{
			mValue = value;
			mPickPoint = pickPoint;
		}
	}
}
