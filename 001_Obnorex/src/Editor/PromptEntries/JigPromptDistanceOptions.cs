namespace NordaRia.EditorInput
{
	public sealed class JigPromptDistanceOptions : JigPromptGeometryOptions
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

		protected internal override sealed string GetDefaultValueString()
		{
			double value = (double)this.DefaultValueWorker;
			return string.Format("{0}", value);
		}
	}
}
