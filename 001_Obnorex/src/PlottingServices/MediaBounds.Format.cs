/*
 * Formats page size and both printable-area corners as a parenthesized, comma-separated triple
 * through the given provider.
 */
using System;
namespace NordaRia.PlottingServices
{
    public partial struct MediaBounds
    {
        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0},{1},{2})", m_pageSize, m_lowerLeftPrintableArea, m_upperRightPrintableArea);
        }
    }
}
