using System;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature for a cancelled plot, taking a plain EventArgs.
	/// </summary>
	public delegate void PlotCancelledEventHandler(object sender, EventArgs e);
}
