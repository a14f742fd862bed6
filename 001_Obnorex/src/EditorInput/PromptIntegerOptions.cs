/*
 * Integer prompt options with a default value kept in DefaultValueWorker and lower and upper
 * limits that start at the full int range, -2147483648 to 2147483647.
 */
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed class PromptIntegerOptions : PromptNumericalOptions
	{
		private int mnLowerLimit = -2147483648;
		private int mnUpperLimit = 2147483647;

		/// <summary>
		/// dfault must not be null because it is dereferenced. This constructor leaves both limits
		/// at the full range.
		/// </summary>
		internal unsafe PromptIntegerOptions(int* dfault, char* promptString, int initGetFlags, char* pKeywords) : base(promptString, initGetFlags, pKeywords)
		{
			base.DefaultValueWorker = *dfault;
		}
		
		/// <summary>
		/// Limits are stored as given and not compared, so 10 and 5 are kept in that order.
		/// </summary>
		public PromptIntegerOptions(string messageAndKeywords, string globalKeywords, int lowerLimit, int upperLimit) : base(messageAndKeywords, globalKeywords)
		{
			this.mnLowerLimit = lowerLimit;
			this.mnUpperLimit = upperLimit;
		}
		
		public PromptIntegerOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}
		
		public PromptIntegerOptions(string message) : base(message)
		{
		}
		
		public int DefaultValue
		{
			get
			{
				// Unboxes, so it throws if the slot holds anything but a boxed int, a boxed long
				// included.
				return (int)base.DefaultValueWorker;
			}

			set
			{
				base.DefaultValueWorker = value;
			}
		}
		
		public int LowerLimit
		{
			get
			{
				return this.mnLowerLimit;
			}

			set
			{
				this.mnLowerLimit = value;
			}
		}
		
		public int UpperLimit
		{
			get
			{
				return this.mnUpperLimit;
			}

			set
			{
				this.mnUpperLimit = value;
			}
		}
	}
}
