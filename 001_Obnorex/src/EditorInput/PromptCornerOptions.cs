/*
 * Options for a prompt that carries a base point. It is built either from managed strings and a
 * Point3d or, internally, from native prompt text, flags and keywords. The four boolean overrides
 * only forward to PromptEditorOptions, and sealing them stops PromptPointOptions and any other
 * subclass from overriding them again.
 */
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.Runtime;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public class PromptCornerOptions : PromptEditorOptions
	{
		private Point3d mBasePoint;
		
		internal unsafe PromptCornerOptions(OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords) : base(promptString, initGetFlags, pKeywords)
		{
			// A null native point leaves mBasePoint at its default value. PromptPointOptions
			// applies the same null test to decide UseBasePoint.
			if(pointIn != null)
			{
				mBasePoint = new Point3d(pointIn->x, pointIn->y, pointIn->z);
			}
		}
		
		
		/// <summary>
		/// Both public constructors take the base point as given, with no check on it.
		/// </summary>
		public PromptCornerOptions(string messageAndKeywords, string globalKeywords, Point3d basePoint) : base(messageAndKeywords, globalKeywords)
		{
			this.mBasePoint = basePoint;
		}
		
		public PromptCornerOptions(string message, Point3d basePoint) : base(message)
		{
			this.mBasePoint = basePoint;
		}
		
		protected override sealed bool AllowNone
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.AllowNone;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.AllowNone = value;
			}
		}

		protected override sealed bool LimitsChecked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.LimitsChecked;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.LimitsChecked = value;
			}
		}
		
		protected override sealed bool UseDashedLine
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.UseDashedLine;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.UseDashedLine = value;
			}
		}
		
		protected override sealed bool AllowArbitraryInput
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.AllowArbitraryInput;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.AllowArbitraryInput = value;
			}
		}
		
		/// <summary>
		/// The base point can be replaced at any time after construction.
		/// </summary>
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
	}
}
