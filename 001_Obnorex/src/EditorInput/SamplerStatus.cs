/*
 * Drag sampler results, numbered 0 to 2: OK, NoChange and Cancel.
 */
namespace NordaRia.EditorInput
{
	public enum SamplerStatus
	{
		OK = 0,
		NoChange = 1,
		Cancel = 2
	}
}
