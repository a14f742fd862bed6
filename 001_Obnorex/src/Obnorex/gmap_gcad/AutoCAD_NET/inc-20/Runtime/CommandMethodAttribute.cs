using System;

namespace NordaRia.Runtime
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class CommandMethodAttribute : Attribute
	{
		private readonly string m_groupName;
		private readonly string m_globalName;
		private readonly CommandFlags m_flags;

		public CommandMethodAttribute(string globalName)
			: this(null, globalName, CommandFlags.Modal)
		{
		}

		public CommandMethodAttribute(string globalName, CommandFlags flags)
			: this(null, globalName, flags)
		{
		}

		public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
		{
			m_groupName = groupName;
			m_globalName = globalName;
			m_flags = flags;
		}

		public string GroupName => m_groupName;

		public string GlobalName => m_globalName;

		public CommandFlags Flags => m_flags;
	}
}
