/*
 * Builds a file-name result whose file list holds the one name, or is empty when the name is null.
 */
namespace NordaRia.EditorInput
{
	public partial class PromptFileNameResult
	{
		internal PromptFileNameResult(PromptStatus status, string fileName, bool readOnly) : base(status, fileName)
		{
			this.mbReadOnly = readOnly;
			this.mFiles = fileName != null ? new string[] { fileName } : new string[0];
		}
	}
}
