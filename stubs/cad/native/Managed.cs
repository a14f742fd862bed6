// Stand-in for the CAD core's natives: native reactor classes that the glue names inside NordaRia namespaces (used only through pointers).
namespace NordaRia.ApplicationServices
{
	internal struct CDocumentReactor { }
	internal struct DocumentCollectionReactor { }
}

namespace NordaRia.Publishing
{
	internal struct MgDwfMetadataManagerReactor { }
}

namespace NordaRia.Windows
{
	internal struct ContextMenuExtImpl { }
}
