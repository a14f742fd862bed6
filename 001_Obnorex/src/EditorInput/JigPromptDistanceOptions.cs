/*
 * Distance options built by JigPrompts.AcquireDistance. Like the angle options, they keep a boxed
 * double in DefaultValueWorker.
 */
namespace NordaRia.EditorInput
{
	public sealed class JigPromptDistanceOptions : JigPromptGeometryOptions
	{
		public JigPromptDistanceOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}

		public JigPromptDistanceOptions(string message) : base(message)
		{
		}

		public JigPromptDistanceOptions()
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

		protected internal override sealed string GetDefaultValueString()
		{
			// Formats with the current culture, so 2.5 becomes "2.5" or "2,5". The cast throws if
			// no double is stored.
			double value = (double)this.DefaultValueWorker;
			return string.Format("{0}", value);
		}
	}
}
