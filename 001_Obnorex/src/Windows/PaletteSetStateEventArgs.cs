/*
 * Event data carrying the new state of a palette set as a StateEventIndex, set once at
 * construction.
 */
using System;
using System.Windows;
namespace NordaRia.Windows
{
	public sealed class PaletteSetStateEventArgs : EventArgs
	{
		private StateEventIndex m_state;
		public PaletteSetStateEventArgs (StateEventIndex state)
		{
			m_state = state;
		}
		public StateEventIndex NewState
		{
			get
			{
				return m_state;
			}
		}
	}
}
