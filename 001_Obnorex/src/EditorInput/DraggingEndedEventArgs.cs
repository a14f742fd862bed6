/*
 * Hands the result of a drag to event handlers. The constructor converts the native status, pick
 * point and offset into managed values once, and the three properties only return them.
 */
using System;
using NordaRia.GraphicsInterface;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class DraggingEndedEventArgs : EventArgs
	{
		private PromptStatus mStatus;
		private Point3d mPickPoint;
		private Vector3d mOffset;

		internal unsafe DraggingEndedEventArgs(Oda.PromptStatus status, OdGePoint3d* pickPoint, OdGeVector3d* offset)
		{
			// The cast keeps the numeric value, so each native status becomes the managed member
			// with the same number.
			this.mStatus = (PromptStatus)status;
			// A null pointer leaves the field at its default value; the same holds for the offset
			// below.
			if (pickPoint != null)
			{
				this.mPickPoint = new Point3d(pickPoint->x, pickPoint->y, pickPoint->z);
			}
			if (offset != null)
			{
				// The offset is read as three consecutive doubles in x, y, z order.
				double* v = (double*)offset;
				this.mOffset = new Vector3d(v[0], v[1], v[2]);
			}
		}

		public Vector3d Offset
		{
			get
			{
				return this.mOffset;
			}
		}

		public Point3d PickPoint
		{
			get
			{
				return this.mPickPoint;
			}
		}
		
		public PromptStatus Status
		{
			get
			{
				return this.mStatus;
			}
		}
	}
}
