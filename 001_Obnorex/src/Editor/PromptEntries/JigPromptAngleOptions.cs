namespace NordaRia.EditorInput
{
	public sealed class JigPromptAngleOptions : JigPromptGeometryOptions
	{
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
