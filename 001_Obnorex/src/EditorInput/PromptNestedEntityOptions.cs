/*
 * Options for a nested entity prompt, holding a flag and a point that callers set for a
 * non-interactive pick, on top of the base editor options.
 */
using System.Runtime.InteropServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed class PromptNestedEntityOptions : PromptEditorOptions
	{
		private bool mbUseNonInteractivePickPoint;

		private Point3d mNonInteractivePickPoint;

		internal unsafe PromptNestedEntityOptions(char* promptString, int pickFlag, int initGetFlags, char* pKeywords)
			: base(promptString, initGetFlags, pKeywords)
		{
			// Any nonzero native pick flag turns the flag on: 1 or -1 gives true, and only 0 gives
			// false. This constructor leaves the point at its default value.
			mbUseNonInteractivePickPoint = pickFlag != 0;
		}

		/// <summary>
		/// The public constructors leave the flag false and the point at the default Point3d value,
		/// so a caller that turns the flag on should also set the point.
		/// </summary>
		public PromptNestedEntityOptions(string messageAndKeywords, string globalKeywords)
			: base(messageAndKeywords, globalKeywords)
		{
		}

		public PromptNestedEntityOptions(string message)
			: base(message)
		{
		}

		public bool UseNonInteractivePickPoint
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return mbUseNonInteractivePickPoint;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				mbUseNonInteractivePickPoint = value;
			}
		}

		public Point3d NonInteractivePickPoint
		{
			get
			{
				return mNonInteractivePickPoint;
			}
			set
			{
				mNonInteractivePickPoint = value;
			}
		}

		protected sealed override bool AllowNone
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
	}
}
