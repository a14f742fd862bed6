/*
 * Point options built by JigPrompts.AcquirePoint. DefaultValue boxes a Point3d into
 * DefaultValueWorker and casts it back on read.
 */
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed class JigPromptPointOptions : JigPromptGeometryOptions
	{
		public JigPromptPointOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}

		public JigPromptPointOptions(string message) : base(message)
		{
		}

		public JigPromptPointOptions()
		{
		}

		public Point3d DefaultValue
		{
			get
			{
				return (Point3d)this.DefaultValueWorker;
			}

			set
			{
				this.DefaultValueWorker = value;
			}
		}
	}
}
