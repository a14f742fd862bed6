/*
 * Builds a nested-entity result: an entity result plus the pick's transform and the ids of its
 * containers.
 */
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed partial class PromptNestedEntityResult
	{
		internal PromptNestedEntityResult(PromptStatus status, string result, ObjectId value, Point3d pickPoint, Matrix3d transform, ObjectId[] containers)
			: base(status, result, value, pickPoint)
		{
			mMat = transform;
			mContainers = containers;
		}
	}
}
