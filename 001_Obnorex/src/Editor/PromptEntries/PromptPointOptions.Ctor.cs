using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public partial class PromptPointOptions
	{
		public PromptPointOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords, Point3d.Origin)
		{
		}

		public PromptPointOptions(string message) : base(message, Point3d.Origin)
		{
		}
	}
}
