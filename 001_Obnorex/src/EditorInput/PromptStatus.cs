/*
 * Prompt outcome codes: OK, None, Modeless and Other are positive, while Error, Cancel and Keyword
 * are negative.
 */
namespace NordaRia.EditorInput
{
	public enum PromptStatus
	{
		None = 5000,
		OK = 5100,
		Error = -5001,
		Cancel = -5002,
		Keyword = -5005,
		Modeless = 5027,
		Other = 5028
	}
}
