/*
 * Options for a keyword prompt, built from managed strings or, internally, from native prompt
 * text, flags and keywords. AllowNone and AllowArbitraryInput keep their base behaviour, and
 * sealing them stops any further override.
 */
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptKeywordOptions : PromptEditorOptions
	{
		internal unsafe PromptKeywordOptions(char* promptString, int initGetFlags, char* pKeywords) : base(promptString, initGetFlags, pKeywords)
		{
		}
		
		public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}
		
		public PromptKeywordOptions(string message) : base(message)
		{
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
	}
}
