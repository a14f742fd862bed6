/*
 * Save-file prompt options. The constructor adds DeriveInitialFilenameFromDrawingName to the
 * AllowUrls flag set by PromptFileOptions. Three boolean properties each read one bit of Flags and
 * set or clear one named flag.
 */
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptSaveFileOptions : PromptFileOptions
	{
		public PromptSaveFileOptions(string message) : base(message)
		{
			base.Flags |= (int)PromptFileFlags.DeriveInitialFilenameFromDrawingName;
		}
		
		public bool DisplaySaveOptionsMenuItem
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 4, so Flags 16 gives true.
				return (byte)(base.Flags >> 4 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// Setting ORs the flag in and clearing ANDs with its complement, leaving the other
				// bits as they were.
				if (value)
				{
					base.Flags |= (int)PromptFileFlags.DisplaySaveOptionsMenuItem;
				}
				else
				{
					base.Flags &= ~(int)PromptFileFlags.DisplaySaveOptionsMenuItem;
				}
			}
		}
		
		public bool ForceOverwriteWarningForScriptsAndLisp
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 5, so Flags 32 gives true.
				return (byte)(base.Flags >> 5 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= (int)PromptFileFlags.ForceOverwriteWarningForScriptsAndLisp;
				}
				else
				{
					base.Flags &= ~(int)PromptFileFlags.ForceOverwriteWarningForScriptsAndLisp;
				}
			}
		}
		
		public bool DeriveInitialFilenameFromDrawingName
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 6, so Flags 64 gives true.
				return (byte)(base.Flags >> 6 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= (int)PromptFileFlags.DeriveInitialFilenameFromDrawingName;
				}
				else
				{
					base.Flags &= ~(int)PromptFileFlags.DeriveInitialFilenameFromDrawingName;
				}
			}
		}
	}
}
