/*
 * Base for menus holding an item list that MenuItemCollection creates on first access; MenuItems
 * returns a fresh wrapper each time over that same list.
 */
using System.Collections;
namespace NordaRia.Windows
{
    public abstract class Menu
    {
        internal ArrayList m_menuItems;
        internal virtual uint IssueMenuId()
        {
            return 0u;
        }
        protected Menu()
        {
        }
        public MenuItemCollection MenuItems
        {
            get
            {
                return new MenuItemCollection(this);
            }
        }
    }
}
