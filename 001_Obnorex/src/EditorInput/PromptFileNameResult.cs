/*
 * Result of a file-name prompt. ToString joins the stored names with ", " and ignores the
 * provider, giving an empty string when no list is set.
 */
using System;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// 操作结果实体
	/// </summary>
	public partial class PromptFileNameResult : PromptResult
	{
		/// <summary>
		/// isreadonly
		/// </summary>
		private bool mbReadOnly;

		private string[] mFiles;

		public override string ToString()
		{
			return ToString(null);
		}

		/// <summary>
		/// 将当前对象表示为字符串
		/// </summary>
		/// <param name="provider">文化性相关信息</param>
		/// <returns>当前对象的字符串表示形式</returns>
		public override string ToString(IFormatProvider provider)
		{
			// For example, the names a.txt and b.txt give "a.txt, b.txt".
			return mFiles == null ? string.Empty : string.Join(", ", mFiles);
		}
		
		public bool ReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.mbReadOnly;
			}
		}
	}
}
