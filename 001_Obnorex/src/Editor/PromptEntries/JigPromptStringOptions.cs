namespace NordaRia.EditorInput
{
	public sealed class JigPromptStringOptions : JigPromptOptions
	{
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
