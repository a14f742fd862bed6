/*
 * Event data for a palette set resize. It carries the size twice: as integer width and height, and
 * as device-independent double width and height.
 */
using System;
namespace NordaRia.Windows
{
	public sealed class PaletteSetSizeEventArgs : EventArgs
	{
		private int m_nWidth;

		private int m_nHeight;

		private double m_dDeviceIndependentWidth;

		private double m_dDeviceIndependentHeight;
		/// <summary>
		/// cx and cy feed Width and Height, and dx and dy feed the device-independent pair, so
		/// swapping them would mix up the two units.
		/// </summary>
		public PaletteSetSizeEventArgs (int cx, int cy, double dx, double dy)
		{
			m_nWidth = cx;
			m_nHeight = cy;
			m_dDeviceIndependentWidth = dx;
			m_dDeviceIndependentHeight = dy;
		}
		public double DeviceIndependentHeight
		{
			get
			{
				return m_dDeviceIndependentHeight;
			}
		}
		public double DeviceIndependentWidth
		{
			get
			{
				return m_dDeviceIndependentWidth;
			}
		}
		public int Height
		{
			get
			{
				return m_nHeight;
			}
		}
		public int Width
		{
			get
			{
				return m_nWidth;
			}
		}
	}
}
