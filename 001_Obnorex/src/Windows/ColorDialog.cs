/*
 * Holds the settings for a color picker: which tabs to show, the selected color, and whether
 * by-block and by-layer choices are offered. The defaults are all three tabs, no color, and those
 * choices included.
 */
using System.Runtime.InteropServices;
using NordaRia.Colors;
namespace NordaRia.Windows
{
    public sealed class ColorDialog
    {
        private bool m_bIncludeByBlockByLayer = true;
        private Color m_color = null;
        /// <summary>
        /// Tab values are bit flags, so they combine with |. For example, 1 | 2 | 4 gives 7, which
        /// selects every tab.
        /// </summary>
        private ColorDialog.ColorTabs m_tabs = (ColorDialog.ColorTabs.ACITab | ColorDialog.ColorTabs.TrueColorTab | ColorDialog.ColorTabs.ColorBookTab);
        public enum ColorTabs
        {
            ACITab = 1,
            /// <summary>
            /// Implicitly 2, one more than ACITab, which keeps it a distinct bit between 1 and 4.
            /// </summary>
            TrueColorTab,
            ColorBookTab = 4
        }
        public ColorDialog()
        {
        }
        /// <summary>
        /// Replaces the whole tab set instead of adding to it. Passing TrueColorTab alone leaves
        /// only that tab.
        /// </summary>
        public void SetDialogTabs(ColorDialog.ColorTabs value)
        {
            m_tabs = value;
        }
        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                m_color = value;
            }
        }
        public bool IncludeByBlockByLayer
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIncludeByBlockByLayer;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bIncludeByBlockByLayer = value;
            }
        }
    }
}
