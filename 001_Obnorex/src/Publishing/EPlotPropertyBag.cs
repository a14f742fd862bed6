/*
 * Groups an id, a namespace URL and location, an optional list of reference strings and a property
 * collection into one bag. Both constructors create a fresh, empty property collection, so
 * Properties is non-null right after construction. References stays null until a caller assigns
 * it.
 */
using System.Collections.Specialized;
using NordaRia.Runtime;
namespace NordaRia.Publishing
{
    public sealed class EPlotPropertyBag
    {
        private string m_id;

        private string m_namespaceUrl;

        private string m_namespaceLocation;

        /// <summary>
        /// Null until set. The setter stores the given reference, so the caller and the bag share
        /// the same StringCollection instance.
        /// </summary>
        private StringCollection m_references;

        /// <summary>
        /// Created by each constructor and exposed without a setter, so callers fill it in place
        /// instead of replacing it.
        /// </summary>
        private EPlotPropertyCollection m_propertyCollection;
        public EPlotPropertyBag()
        {
            m_id = null;
            m_namespaceUrl = null;
            m_namespaceLocation = null;
            m_references = null;
            m_propertyCollection = new EPlotPropertyCollection();
        }
        /// <summary>
        /// Takes the three strings as given. References start null and the property collection
        /// starts empty.
        /// </summary>
        public EPlotPropertyBag(string id, string namespaceUrl, string namespaceLocation)
        {
            m_id = id;
            m_namespaceUrl = namespaceUrl;
            m_namespaceLocation = namespaceLocation;
            m_references = null;
            m_propertyCollection = new EPlotPropertyCollection();
        }
        public EPlotPropertyCollection Properties
        {
            get
            {
                return m_propertyCollection;
            }
        }
        /// <summary>
        /// Callers must check for null before adding to this, because neither constructor creates
        /// the list.
        /// </summary>
        public StringCollection References
        {
            get
            {
                return m_references;
            }
            set
            {
                m_references = value;
            }
        }
        public string NamespaceLocation
        {
            get
            {
                return m_namespaceLocation;
            }
            set
            {
                m_namespaceLocation = value;
            }
        }
        public string NamespaceUrl
        {
            get
            {
                return m_namespaceUrl;
            }
            set
            {
                m_namespaceUrl = value;
            }
        }
        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
    }
}
