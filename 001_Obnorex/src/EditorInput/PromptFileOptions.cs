/*
 * Base for the open and save file prompts. It holds the dialog texts and filter settings, plus a
 * bit-flag word that the boolean properties here and in both subclasses read and write. The
 * constructor stores the message and turns on AllowUrls, and subclasses add their own bits through
 * Flags.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public abstract partial class PromptFileOptions
	{
		private bool mbShowReadOnly;
		private int mnFlags;
		private int mnFilterIndex;
		private string mMessage;
		private string mCaption;
		private string mDialogName;
		private string mFilter;
		private string mInitialFileName;
		private string mInitialDirectory;

		public bool AllowUrls
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 17 of the flag word, so mnFlags 0x20000 gives true.
				return (byte)(((uint)this.mnFlags >> 17) & 1u) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// Setting ORs the flag in and clearing ANDs with its complement, so every other
				// bit stays as it was.
				if (value)
				{
					this.mnFlags |= (int)PromptFileFlags.AllowUrls;
				}
				else
				{
					this.mnFlags &= ~(int)PromptFileFlags.AllowUrls;
				}
			}
		}

		public bool PreferCommandLine
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads bit 0 only, so mnFlags 5 gives true and 4 gives false.
				return (byte)(this.mnFlags & 1) > 0;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (value)
				{
					this.mnFlags |= (int)PromptFileFlags.PreferCommandLine;
				}
				else
				{
					this.mnFlags &= ~(int)PromptFileFlags.PreferCommandLine;
				}
			}
		}

		/// <summary>
		/// 获取文件所在初始目录
		/// </summary>
		public string InitialDirectory
		{
			get { return this.mInitialDirectory; }

			set
			{
				if (value != null)
				{
					// Trims only the primary separator from the end and adds exactly one back.
					// With a backslash separator, C:\data\\ becomes C:\data\, and an empty string
					// becomes a lone separator.
					char directorySeparatorChar = Path.DirectorySeparatorChar;
					string text = value.TrimEnd(new char[]
					{
						directorySeparatorChar
					});
					this.mInitialDirectory = text + directorySeparatorChar;
				}
				else
				{
					// Null clears the directory instead of turning into a lone separator.
					this.mInitialDirectory = null;
				}
			}
		}

		/// <summary>
		/// Stored as given, with no range check against Filter.
		/// </summary>
		public int FilterIndex
		{
			get { return this.mnFilterIndex; }
			set { this.mnFilterIndex = value; }
		}

		/// <summary>
		/// 获取初始文件的名称
		/// </summary>
		public string InitialFileName
		{
			get { return this.mInitialFileName; }
			set { this.mInitialFileName = value; }
		}

		/// <summary>
		/// 获取、设置一个筛选字符串值, 用于确定哪些文件在文件对话框中显示
		/// </summary>
		public string Filter
		{
			get { return this.mFilter; }
			set { this.mFilter = value; }
		}

		public string DialogName
		{
			get { return this.mDialogName; }
			set { this.mDialogName = value; }
		}

		/// <summary>
		/// 获取或设置文件对话框的标题
		/// </summary>
		public string DialogCaption
		{
			get { return this.mCaption; }
			set { this.mCaption = value; }
		}

		public string Message
		{
			get { return this.mMessage; }
			set { this.mMessage = value; }
		}

		protected PromptFileOptions(string message)
		{
			this.mMessage = message;
			// Every new options object starts with AllowUrls on until it is cleared.
			this.mnFlags |= (int)PromptFileFlags.AllowUrls;
		}

		protected bool ShowReadOnlyCore
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return this.mbShowReadOnly; }

			[param: MarshalAs(UnmanagedType.U1)]
			set { this.mbShowReadOnly = value; }
		}

		/// <summary>
		/// Exposes the whole word, so subclass constructors can OR in their bits.
		/// </summary>
		protected int Flags
		{
			get { return this.mnFlags; }

			set { this.mnFlags = value; }
		}
	}
}
