/*
 * A selection prompt result whose ToString() defers to ToString(provider), which formats Status
 * and the selection value in a fixed pattern without using the provider.
 */
using System;

namespace NordaRia.EditorInput
{
    public sealed partial class PromptSelectionResult : PromptResult
	{
		PromptStatus mStatus;
		SelectionSet mValue;

		public sealed override string ToString()
		{
			return ToString(null);
		}

		public sealed override string ToString(System.IFormatProvider provider)
		{
			return string.Format("(({0},),{1})", Status, mValue);
		}

		public SelectionSet Value
		{
			get { return mValue; }
		}
	}
}
