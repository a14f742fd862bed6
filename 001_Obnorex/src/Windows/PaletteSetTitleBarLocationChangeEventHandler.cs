/*
 * Handler signature for title bar location changes, taking a plain EventArgs.
 */
using System;

namespace NordaRia.Windows
{
	public delegate void PaletteSetTitleBarLocationChangeEventHandler(object sender, EventArgs e);
}
