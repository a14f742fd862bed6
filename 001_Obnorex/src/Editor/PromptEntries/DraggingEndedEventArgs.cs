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
