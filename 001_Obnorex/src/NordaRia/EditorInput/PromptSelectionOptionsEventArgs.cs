using System;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class PromptSelectionOptionsEventArgs : EventArgs
	{
		PromptSelectionOptions mOptions;
		SelectionFilter mFilter;
		Point3d[] mPoints;

		public Point3d[] GetPoints()
		{
			return mPoints;
		}

		public SelectionFilter Filter
		{
			get { return mFilter; }
		}

		public PromptSelectionOptions Options
		{
			get { return mOptions; }
		}
	}
}
