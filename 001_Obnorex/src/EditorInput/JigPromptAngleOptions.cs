/*
 * Angle options built by JigPrompts.AcquireAngle. DefaultValue keeps a boxed double in
 * DefaultValueWorker, and reading it throws if that slot holds anything else.
 */
namespace NordaRia.EditorInput
{
	public sealed class JigPromptAngleOptions : JigPromptGeometryOptions
	{
		public JigPromptAngleOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}

		public JigPromptAngleOptions(string message) : base(message)
		{
		}

		public JigPromptAngleOptions()
		{
		}

		public double DefaultValue
		{
			get
			{
				return (double)this.DefaultValueWorker;
			}

			set
			{
				this.DefaultValueWorker = value;
			}
		}
	}
}
