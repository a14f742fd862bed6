/*
 * Result of a prompt for a real number: the status and keyword string go to PromptResult, and the
 * double is kept here. The int-code constructor first maps the code through
 * EditorUtilities.translateReturnCode.
 */
using System;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class PromptDoubleResult : PromptResult
	{
		private double mValue;

		internal PromptDoubleResult(int retcode, string stringResult, double value) : base(EditorUtilities.translateReturnCode(retcode), stringResult)
		{
			mValue = value;
		}

		internal unsafe PromptDoubleResult(Oda.PromptStatus retcode, double value, char* stringResult)
			: base(retcode, stringResult)
		{
			mValue = value;
		}

		// the keyword's 32-bit char* comes as an int
		internal PromptDoubleResult(Oda.PromptStatus retcode, double value, int stringResult)
			: base(retcode, stringResult)
		{
			mValue = value;
		}

		internal PromptDoubleResult(PromptStatus status, string result, double value) : base(status, result)
		{
			mValue = value;
		}

		internal override sealed void SetValue(object value)
		{
			// Unboxes, so a boxed int such as 3 throws; it must arrive as 3.0.
			mValue = (double)value;
		}

		public override sealed string ToString(IFormatProvider provider)
		{
			// Prints the status and then the value, for example ((OK,),2.5), using provider for
			// the number.
			return string.Format(provider, "(({0},),{1})", Status, mValue);
		}

		public override sealed string ToString()
		{
			return ToString(null);
		}

		public double Value
		{
			get { return mValue; }
		}
	}
}
