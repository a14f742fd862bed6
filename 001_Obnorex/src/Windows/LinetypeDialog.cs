/*
 * Holds linetype picker settings: the chosen linetype as an ObjectId and whether by-block and
 * by-layer entries are offered, which starts true.
 */
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
namespace NordaRia.Windows
{
    public sealed class LinetypeDialog
    {
        private bool m_bIncludeByBlockByLayer = true;
        /// <summary>
        /// Starts as a default-constructed ObjectId until a linetype is assigned.
        /// </summary>
        private ObjectId m_linetype = new ObjectId();
        public LinetypeDialog()
        {
        }
        public ObjectId Linetype
        {
            get
            {
                return m_linetype;
            }
            set
            {
                m_linetype = value;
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
