/*
 * Handler signature for a palette set being destroyed, taking a plain EventArgs.
 */
using System;

namespace NordaRia.Windows
{
	public delegate void PaletteSetDestroyEventHandler(object sender, EventArgs e);
}
