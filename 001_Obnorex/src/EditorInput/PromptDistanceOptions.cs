/*
 * Options for asking a distance, with a base point and a default distance. DoIt reads through the
 * shared GetReal, which uses BasePoint when UseBasePoint is set.
 */
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class PromptDistanceOptions : PromptNumericalOptions
	{
		private Point3d mBasePoint;
		private bool mbUseBasePoint;

		internal unsafe PromptDistanceOptions(OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords) : base(promptString, initGetFlags, pKeywords)
		{
			if (pointIn != null)
			{
				mBasePoint = new Point3d(pointIn->x, pointIn->y, pointIn->z);
				// A base point from native code turns UseBasePoint on; the public constructor
				// leaves it off until it is set.
				mbUseBasePoint = true;
			}
		}

		public PromptDistanceOptions(string message) : base(message)
		{
		}

		public double DefaultValue
		{
			// Reading before a default is set unboxes null and throws.
			get { return (double)base.DefaultValueWorker; }
			set { base.DefaultValueWorker = value; }
		}

		public Point3d BasePoint
		{
			get { return mBasePoint; }
			set { mBasePoint = value; }
		}

		public bool UseBasePoint
		{
			get { return mbUseBasePoint; }
			set { mbUseBasePoint = value; }
		}

		protected internal override string GetDefaultValueString()
		{
			return Converter.DistanceToString(DefaultValue);
		}

		// 距離はコマンドラインで数値として読む（現在の単位: 10 進）
		internal override PromptResult DoIt()
		{
			return GetReal();
		}
	}
}
