using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptOpenFileOptions : PromptFileOptions
	{
		public PromptOpenFileOptions(string message) : base(message)
		{
			base.Flags |= 65536;
			base.Flags |= 4;
		}
		
		public bool TransferRemoteFiles
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (byte)(base.Flags >> 2 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= 4;
				}
				else
				{
					base.Flags &= -5;
				}
			}
		}

		public bool SearchPathW
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (byte)(base.Flags >> 3 & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					base.Flags |= 8;
				}
				else
				{
					base.Flags &= -9;
				}
			}
		}
	}
}
