/*
 * Forwards copying and enumeration straight to the inner property list, so both follow its order
 * and its argument checks.
 */
using System;
using System.Collections;
namespace NordaRia.Publishing
{
    public sealed partial class EPlotPropertyCollection
    {
        public void CopyTo(Array array, int index)
        {
            m_properties.CopyTo(array, index);
        }
        public IEnumerator GetEnumerator()
        {
            return m_properties.GetEnumerator();
        }
    }
}
