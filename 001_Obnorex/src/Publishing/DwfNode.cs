/*
 * Holds a DWF node's numeric id and name as a plain pair, set through either constructor.
 */
namespace NordaRia.Publishing
{
    public sealed class DwfNode
    {
        private int m_nodeId;

        private string m_nodeName;
        /// <summary>
        /// The default state is id 0 and a null name.
        /// </summary>
        public DwfNode()
        {
            m_nodeId = 0;
            m_nodeName = null;
        }
        /// <summary>
        /// Stores both arguments as given, with no checks, so a null name stays null.
        /// </summary>
        public DwfNode(int nodeId, string nodeName)
        {
            m_nodeId = nodeId;
            m_nodeName = nodeName;
        }
        public string NodeName
        {
            get
            {
                return m_nodeName;
            }
            set
            {
                m_nodeName = value;
            }
        }
        public int NodeId
        {
            get
            {
                return m_nodeId;
            }
            set
            {
            }
        }
    }
}
