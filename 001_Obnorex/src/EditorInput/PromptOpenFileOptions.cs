/*
 * Open-file prompt options. The constructor adds the OpenFile and TransferRemoteFiles flags on top
 * of the AllowUrls flag set by PromptFileOptions, and each property reads one bit of Flags.
 */
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptOpenFileOptions : PromptFileOptions
	{
		public PromptOpenFileOptions(string message) : base(message)
		{
			base.Flags |= (int)PromptFileFlags.OpenFile;
			base.Flags |= (int)PromptFileFlags.TransferRemoteFiles;
		}
		
		public bool TransferRemoteFiles
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 2, so Flags 4 gives true.
				return (byte)(base.Flags >> 2 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= (int)PromptFileFlags.TransferRemoteFiles;
				}
				else
				{
					base.Flags &= ~(int)PromptFileFlags.TransferRemoteFiles;
				}
			}
		}

		public bool SearchPathW
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 3, so Flags 8 gives true; setting it ORs in the SearchPathW flag.
				return (byte)(base.Flags >> 3 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= (int)PromptFileFlags.SearchPathW;
				}
				else
				{
					base.Flags &= ~(int)PromptFileFlags.SearchPathW;
				}
			}
		}
	}
}
