/*
 * Options for a string prompt, adding a string-typed DefaultValue and an AllowSpaces flag to the
 * base editor options.
 */
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptStringOptions : PromptEditorOptions
	{
		/// <summary>
		/// No constructor sets this field, so AllowSpaces starts false until a caller changes it.
		/// </summary>
		private bool mbAllowSpaces;

		/// <summary>
		/// The native constructor passes no keyword pointer to the base.
		/// </summary>
		internal unsafe PromptStringOptions(char* promptString, int initGetFlags)
			: base(promptString, initGetFlags, null)
		{
		}

		public PromptStringOptions(string message)
			: base(message)
		{
		}

		public string DefaultValue
		{
			get
			{
				// The value is stored in the base through DefaultValueWorker and cast back to
				// string when read.
				return (string)DefaultValueWorker;
			}
			set
			{
				DefaultValueWorker = value;
			}
		}

		protected sealed override bool UseDefaultValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.UseDefaultValue;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.UseDefaultValue = value;
			}
		}

		public bool AllowSpaces
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return mbAllowSpaces;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				mbAllowSpaces = value;
			}
		}
	}
}
