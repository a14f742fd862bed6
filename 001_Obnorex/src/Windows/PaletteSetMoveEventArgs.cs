/*
 * Event data holding the x and y position passed in when a palette set moves, exposed read-only
 * through X and y.
 */
using System;
namespace NordaRia.Windows
{
	public sealed class PaletteSetMoveEventArgs : EventArgs
	{
		private int mnX;

		private int mnY;
		public PaletteSetMoveEventArgs (int x, int y)
		{
			this.mnX = x;
			this.mnY = y;
		}
		public int y
		{
			get
			{
				return this.mnY;
			}
		}
		public int X
		{
			get
			{
				return this.mnX;
			}
		}
	}
}
