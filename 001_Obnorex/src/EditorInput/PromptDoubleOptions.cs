/*
 * Options for asking a plain real number, with a boxed default that is written as invariant text.
 */
using System.Globalization;

namespace NordaRia.EditorInput
{
	public sealed class PromptDoubleOptions : PromptNumericalOptions
	{
		internal unsafe PromptDoubleOptions(double* dfault, char* promptString, int initGetFlags, char* pKeywords) : base(promptString, initGetFlags, pKeywords)
		{
			// The native default pointer must be non-null; storing the value alone shows no
			// default until UseDefaultValue is set.
			base.DefaultValueWorker = *dfault;
		}

		public PromptDoubleOptions(string message) : base(message)
		{
		}

		public double DefaultValue
		{
			get
			{
				return (double)base.DefaultValueWorker;
			}

			set
			{
				base.DefaultValueWorker = value;
			}
		}

		protected internal override string GetDefaultValueString()
		{
			return DefaultValue.ToString(CultureInfo.InvariantCulture);
		}
	}
}
