/*
 * Marks a method as a command under a global name; one method may carry several.
 */
using System;

namespace NordaRia.Runtime
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class CommandMethodAttribute : Attribute
	{
		private readonly string m_globalName;

		public CommandMethodAttribute(string globalName)
		{
			m_globalName = globalName;
		}

		public string GlobalName => m_globalName;
	}
}
