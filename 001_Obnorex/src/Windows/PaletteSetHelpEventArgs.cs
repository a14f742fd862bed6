/*
 * Event data for a palette set help request. It carries no values.
 */
using System;
namespace NordaRia.Windows
{
	public sealed class PaletteSetHelpEventArgs : EventArgs
	{
		public PaletteSetHelpEventArgs ()
		{
		}
	}
}
