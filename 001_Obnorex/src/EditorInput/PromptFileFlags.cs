namespace NordaRia.EditorInput
{
	/// <summary>
	/// Internal file prompt bits, with the options in the low bits and OpenFile and AllowUrls at
	/// 0x10000 and 0x20000.
	/// </summary>
	internal enum PromptFileFlags
	{
		PreferCommandLine = 1,
		LineSegment = 2,
		TransferRemoteFiles = 4,
		SearchPathW = 8,
		DisplaySaveOptionsMenuItem = 0x10,
		ForceOverwriteWarningForScriptsAndLisp = 0x20,
		DeriveInitialFilenameFromDrawingName = 0x40,
		OpenFile = 0x10000,
		AllowUrls = 0x20000
	}
}
