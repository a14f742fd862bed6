using System;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Handler signature for a cancelled page, taking a plain EventArgs.
	/// </summary>
	public delegate void PageCancelledEventHandler(object sender, EventArgs e);
}
