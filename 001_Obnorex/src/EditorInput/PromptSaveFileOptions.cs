using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptSaveFileOptions : PromptFileOptions
	{
		public PromptSaveFileOptions(string message) : base(message)
		{
			base.Flags |= 64;
		}
		
		public bool DisplaySaveOptionsMenuItem
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (byte)(base.Flags >> 4 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= 16;
				}
				else
				{
					base.Flags &= -17;
				}
			}
		}
		
		public bool ForceOverwriteWarningForScriptsAndLisp
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (byte)(base.Flags >> 5 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= 32;
				}
				else
				{
					base.Flags &= -33;
				}
			}
		}
		
		public bool DeriveInitialFilenameFromDrawingName
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (byte)(base.Flags >> 6 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= 64;
				}
				else
				{
					base.Flags &= -65;
				}
			}
		}
	}
}
