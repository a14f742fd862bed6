/*
 * Contract for a tree of named subsections holding named, object-valued properties, where both are
 * created, opened, tested or deleted by name. Every bool result crosses to native code as a
 * one-byte U1 value.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace NordaRia.ApplicationServices
{
	public interface IConfigurationSection
	{
		bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		IConfigurationSection CreateSubsection(string name);

		IConfigurationSection OpenSubsection(string name);

		[return: MarshalAs(UnmanagedType.U1)]
		bool ContainsSubsection(string name);

		void DeleteSubsection(string name);

		/// <summary>
		/// The caller supplies defaultValue alongside the name, so every read has a fallback value.
		/// </summary>
		object ReadProperty(string name, object defaultValue);

		void WriteProperty(string name, object value);

		[return: MarshalAs(UnmanagedType.U1)]
		bool Contains(string name);

		void Delete(string name);

		void Close();
	}
}
