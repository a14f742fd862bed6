/*
 * Converts the native point array and entity mask into managed form once, in the constructor, so
 * the getters only return the stored values.
 */
using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class PromptSelectionOptionsEventArgs : EventArgs
	{
		PromptSelectionOptions mOptions;
		SelectionFilter mFilter;
		Point3d[] mPoints;

		internal unsafe PromptSelectionOptionsEventArgs(PromptSelectionOptions options, OdGePoint3dArray* points, resbuf* entMask)
		{
			mOptions = options;
			mFilter = entMask != null ? new SelectionFilter(entMask) : null;
			// A null points array gives a count of zero, so mPoints becomes an empty array rather
			// than null; a null entMask leaves Filter null.
			int count = points != null ? *(int*)((byte*)Module1.PointArrayBuffer(points) + 12) : 0;
			mPoints = new Point3d[count];
			for (int i = 0; i < count; i++)
			{
				OdGePoint3d* point = Module1.PointArrayGetPtrAt(points, i);
				mPoints[i] = new Point3d(point->x, point->y, point->z);
			}
		}

		public Point3d[] GetPoints()
		{
			return mPoints;
		}

		public SelectionFilter Filter
		{
			get { return mFilter; }
		}

		public PromptSelectionOptions Options
		{
			get { return mOptions; }
		}
	}
}
