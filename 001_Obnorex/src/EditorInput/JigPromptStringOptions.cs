/*
 * String options built by JigPrompts.AcquireString. They derive straight from JigPromptOptions, so
 * they have no base point, and a null default reads back as null.
 */
namespace NordaRia.EditorInput
{
	public sealed class JigPromptStringOptions : JigPromptOptions
	{
		public JigPromptStringOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}

		public JigPromptStringOptions(string message) : base(message)
		{
		}

		public JigPromptStringOptions()
		{
		}

		public string DefaultValue
		{
			get
			{
				return (string)DefaultValueWorker;
			}

			set
			{
				this.DefaultValueWorker = value;
			}
		}
	}
}
