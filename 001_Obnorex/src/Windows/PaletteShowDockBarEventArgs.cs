/*
 * Event data carrying a single flag, fixed at construction, that says whether the dock bar should
 * be shown.
 */
using System;
using System.Runtime.InteropServices;
namespace NordaRia.Windows
{
	public sealed class PaletteShowDockBarEventArgs : EventArgs
	{
		private bool mbShowDockBar;
		public PaletteShowDockBarEventArgs ([MarshalAs (UnmanagedType.U1)] bool bShowDockBar)
		{
			mbShowDockBar = bShowDockBar;
		}
		public bool ShowDockBar
		{
			[return: MarshalAs (UnmanagedType.U1)]
			get
			{
				return mbShowDockBar;
			}
		}
	}
}
