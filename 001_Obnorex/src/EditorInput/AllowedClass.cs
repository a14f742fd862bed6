using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	internal sealed class AllowedClass
	{
		private readonly RXClass mClass;
		private readonly bool mbExactMatch;

		internal AllowedClass(RXClass classToMatch, bool exactMatch)
		{
			mClass = classToMatch;
			mbExactMatch = exactMatch;
		}

		internal RXClass ClassToMatch => mClass;

		internal bool ExactMatch => mbExactMatch;
	}
}
