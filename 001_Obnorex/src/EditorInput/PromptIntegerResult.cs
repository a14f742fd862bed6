/*
 * Result of an integer prompt: the status and keyword string go to PromptResult, and the int is
 * kept here and can be replaced through SetValue.
 */
using System;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class PromptIntegerResult : PromptResult
	{
		private int mValue;
		
		/// <summary>
		/// Passes retcode to the base as it is, whereas the int-code constructor of
		/// PromptDoubleResult first translates it.
		/// </summary>
		internal PromptIntegerResult(int retcode, string stringResult, int value) : base(retcode, stringResult)
		{
			mValue = value;
		}
		
		internal PromptIntegerResult(PromptStatus status, string result, int value) : base(status, result)
		{
			this.mValue = value;
		}
		
		// the keyword's 32-bit char* comes as an int
		internal PromptIntegerResult(Oda.PromptStatus retcode, int value, int stringResult) : base(retcode, stringResult)
		{
			mValue = value;
		}
		
		internal override sealed void SetValue(object value)
		{
			// value must be a boxed int; a boxed long or double throws.
			mValue = (int)value;
		}
		
		public override sealed string ToString(IFormatProvider provider)
		{
			// For example, status OK and value 7 give ((OK,),7).
			return string.Format(provider, "(({0},),{1})", Status, mValue);
		}
		
		public override sealed string ToString()
		{
			return ToString(null);
		}
		
		public int Value
		{
			get { return mValue; }
		}
	}
}
