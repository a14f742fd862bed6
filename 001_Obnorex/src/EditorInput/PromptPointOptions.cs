/*
 * Point prompt options that add a UseBasePoint flag to PromptCornerOptions. The internal
 * constructor turns the flag on only when a native base point is supplied, so a null pointer
 * leaves it false.
 */
using NordaRia.Geometry;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public partial class PromptPointOptions : PromptCornerOptions
	{
		private bool mbUseBasePoint;
		
		internal unsafe PromptPointOptions(OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords) : base(pointIn, promptString, initGetFlags, pKeywords)
		{
			if(pointIn != null)
			{
				mbUseBasePoint = true;
			}
			else
			{
				mbUseBasePoint = false;
			}
		}
		
		public bool UseBasePoint
		{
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
