// Stand-in for the CAD core's natives: template instances (OdArray, gcroot holders, smart pointers, std containers; used only through pointers).
internal struct IXMLDOMElementComPtr { }
internal struct StatusBarItemRoot { }
internal struct TrayItemRoot { }
internal struct TrayItemBubbleWindowRoot { }
internal struct StringRoot { }
internal struct ApplicationRoot { }
internal struct DropTargetGcRoot { }
internal struct CApplicationReactorImplPtr { }
internal struct CApplicationReactorRxImpl { }
internal struct MenuItemRoot { }
internal struct ContextMenuExtensionRoot { }
internal struct IGcadMenuBarPtr { }
internal struct IGcadMenuGroupsPtr { }
internal struct IGcadPreferencesPtr { }
internal struct IGcadApplicationPtr { }
internal struct CUIntList
{
	internal struct CNode { }
}
internal struct OdGcPlDSDEntryArray
{
	internal struct Buffer { }
}
internal struct OdDbVoidPtrArray { }
internal struct UserConfigurationManagerRoot { }
internal struct DocumentRoot { }
internal struct CDocumentReactorPtr { }
internal struct CDocumentReactorRxImpl { }
internal struct IGcadDocumentPtr { }
internal struct DocumentCollectionRoot { }
internal struct DocumentCollectionReactorPtr { }
internal struct DocumentCollectionReactorRxImpl { }
internal struct OdRxEventReactorPtrArray
{
	internal struct Buffer { }
}
internal struct OdEdCommandStackPtr { }
internal struct OdDbSubentPathIdArray { }
internal struct OdCharPtrArray
{
	internal struct Buffer { }
}
internal struct OdGcPlPlotConfigInfoArray
{
	internal struct Buffer { }
}
internal struct GcPlPlotPageInfoPtr { }
internal struct GcPlPlotPageInfoRxImpl { }
internal struct CPlotReactorPtr { }
internal struct CPlotReactorRxImpl { }
internal struct OdIntArrayB
{
	internal struct Buffer { }
}
internal struct OdGcDMMEPlotPropertyArray
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct OdGcDMMXMLAttributeArray
{
	internal struct Buffer { }
}
internal struct OdGcDMMWideStringArray
{
	internal struct Buffer { }
}
internal struct MgDwfMetadataManagerReactorPtr { }
internal struct MgDwfMetadataManagerReactorRxImpl { }
internal struct PublisherRoot { }
internal struct OdGcDMMResourceInfoArray
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct ApMgDynamicModuleImpl { }
