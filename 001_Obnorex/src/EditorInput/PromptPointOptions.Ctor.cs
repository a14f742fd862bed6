/*
 * Creates point-prompt options from a message, giving Point3d.Origin to the base constructor.
 */
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public partial class PromptPointOptions
	{
		public PromptPointOptions(string message) : base(message, Point3d.Origin)
		{
		}
	}
}
