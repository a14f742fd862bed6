/*
 * Event data for building a palette context menu: the menu item list, a list of integer ids to
 * remove, a hit flag, and the tab that was right-clicked. The lists are stored by reference, so a
 * handler that adds to MenuItems or RemoveMenuItems changes the caller's lists.
 */
using System;
using System.Collections.Generic;
using NordaRia.Runtime;

namespace NordaRia.Windows
{
	public sealed class PaletteAddContextMenuEventArgs : EventArgs
	{
		private List<MenuItem> m_menuitems;

		private List<int> m_removeMenuItems;

		private int m_nHitFlag;

		private int m_nRightClkTab;
		public PaletteAddContextMenuEventArgs(List<MenuItem> menuitems, List<int> removeMenuItems, int nHitFlag, int nRightClkTab)
		{
			m_menuitems = menuitems;
			m_removeMenuItems = removeMenuItems;
			m_nHitFlag = nHitFlag;
			m_nRightClkTab = nRightClkTab;
		}
		public List<MenuItem> MenuItems
		{
			get
			{
				return m_menuitems;
			}
		}
		public List<int> RemoveMenuItems
		{
			get
			{
				return m_removeMenuItems;
			}
		}
		public int RightClickTab
		{
			get
			{
				return m_nRightClkTab;
			}
		}
		public int HitFlag
		{
			get
			{
				return m_nHitFlag;
			}
		}
	}
}
