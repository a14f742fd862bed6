/*
 * Shared base of the point, angle and distance jig options. It adds a base point and a flag for
 * using it, stored separately, so setting one never changes the other.
 */
using NordaRia.Geometry;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public abstract class JigPromptGeometryOptions : JigPromptOptions
	{
		private Point3d mBasePoint;
		/// <summary>
		/// Starts false until UseBasePoint is set.
		/// </summary>
		private bool mbUseBasePoint;
		
		protected internal JigPromptGeometryOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}
		
		protected internal JigPromptGeometryOptions(string message) : base(message)
		{
		}
		
		protected internal JigPromptGeometryOptions()
		{
		}
		
		public Point3d BasePoint
		{
			get
			{
				return this.mBasePoint;
			}

			set
			{
				this.mBasePoint = value;
			}
		}
		
		public bool UseBasePoint
		{
			// Both accessors marshal the flag as one byte when it crosses to native code.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.mbUseBasePoint;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.mbUseBasePoint = value;
			}
		}
	}
}
