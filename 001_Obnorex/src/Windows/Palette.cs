/*
 * Wraps a native palette pointer together with the PaletteSet that owns it. The internal
 * constructor stores both, and PaletteSet hands the owner back.
 */
using System.Drawing.Design;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NordaRia.Windows;
using NordaRia.Runtime;
using NordaRia.EditorInput;
using NordaRia.ApplicationServices;
using NordaRia.Geometry;
using NordaRia.DatabaseServices;
namespace NordaRia.Windows
{
    [Wrapper("CGdUiPalette")]
    public sealed class Palette
    {
        private PaletteSet m_set;

        /// <summary>
        /// Raw native pointer held exactly as given. Nothing in this class frees it.
        /// </summary>
        private unsafe CGdUiPalette* m_pPal;
        internal unsafe Palette(PaletteSet set, CGdUiPalette* pPal)
        {
            m_set = set;
            m_pPal = pPal;
        }
        public PaletteSet PaletteSet
        {
            get
            {
                return m_set;
            }
        }

    }
}
