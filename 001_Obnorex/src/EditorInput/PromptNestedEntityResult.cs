/*
 * Result of a nested entity prompt that adds a transform and an array of container ids to an
 * entity result. The two internal constructors handle two native layouts. Both convert the matrix
 * through EditorUtilities and fill the containers through InitContainers after the base
 * constructor has set the id and the point.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed partial class PromptNestedEntityResult : PromptEntityResult
	{
		private Matrix3d mMat;

		private ObjectId[] mContainers;

		public ObjectId[] GetContainers()
		{
			return mContainers;
		}

		public sealed override string ToString()
		{
			return ToString(null);
		}

		public sealed override string ToString(IFormatProvider provider)
		{
			// The matrix and the container array are added after the base text. The array goes
			// through {0}, so its type name is shown.
			return base.ToString(provider) + string.Format("({0},), {1}", mMat, mContainers);
		}

		public Matrix3d Transform => mMat;

		/// <summary>
		/// This path casts the int code straight to PromptStatus, builds the id from the int that
		/// name points to, and reads pt[0], pt[1] and pt[2] as the point.
		/// </summary>
		internal unsafe PromptNestedEntityResult(int retcode, string stringResult, int* name, double* pt, NativeArrays.GdsMatrix* xform, resbuf* containers)
			: base((PromptStatus)retcode, stringResult, new ObjectId(new IntPtr(*name)), new Point3d(pt[0], pt[1], pt[2]))
		{
			mMat = EditorUtilities.GdsMatrixToMgd(xform);
			InitContainers(containers);
		}

		internal unsafe PromptNestedEntityResult(Oda.PromptStatus returnStatus, OdDbObjectId* entPicked, OdGePoint3d* pickPoint, OdGeMatrix3d* xform, resbuf* referenceStack, char* pKeyword)
			: base(returnStatus, entPicked, pickPoint, pKeyword)
		{
			mMat = EditorUtilities.GeMatrixToMgd(xform);
			InitContainers(referenceStack);
		}
	}
}
