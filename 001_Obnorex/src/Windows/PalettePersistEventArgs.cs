/*
 * Defines XmlConfigurationSection, which keeps a native IUnknown pointer and reports itself as not
 * read-only. It also defines PalettePersistEventArgs, which stores the IConfigurationSection it is
 * given and returns that section unchanged to palette persistence handlers.
 */
using System;
using NordaRia.ApplicationServices;
using NordaRia.Runtime;
using System.Runtime.InteropServices;
namespace NordaRia.Windows
{
	internal partial class XmlConfigurationSection : IConfigurationSection
	{
		/// <summary>
		/// Native interface pointer stored as given by the constructor.
		/// </summary>
		private unsafe IUnknown *m_pUnk;

		public unsafe XmlConfigurationSection (IUnknown *pUnk)
		{
			this.m_pUnk = pUnk;
		}
		public virtual void Close ()
		{
		}
		public virtual bool IsReadOnly
		{
			[return: MarshalAs (UnmanagedType.U1)]
			get
			{
				return false;
			}
		}
	}
	public sealed class PalettePersistEventArgs : EventArgs
	{
		private IConfigurationSection m_configSection;
		public PalettePersistEventArgs (IConfigurationSection configurationSection)
		{
			m_configSection = configurationSection;
		}
		public IConfigurationSection ConfigurationSection
		{
			get
			{
				return m_configSection;
			}
		}
	}
}
