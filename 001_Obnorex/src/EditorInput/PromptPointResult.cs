/*
 * Result of a point prompt, built from a raw triple of doubles, a native point or a managed
 * Point3d. SetValue can replace the point later.
 */
using System;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed class PromptPointResult : PromptResult
	{
		private Point3d mValue;

		internal unsafe PromptPointResult(int retcode, string stringResult, double* pt) : base(retcode, stringResult)
		{
			// pt must point to at least three doubles, read as x, y and z.
			this.mValue = new Point3d(*pt, pt[1], pt[2]);
		}

		internal unsafe PromptPointResult(Oda.PromptStatus retcode, OdGePoint3d* pt, char* stringResult) : base(retcode, stringResult)
		{
			// pt must not be null, because its x, y and z are read directly.
			this.mValue = new Point3d(pt->x, pt->y, pt->z);
		}

		// the keyword's 32-bit char* comes as an int
		internal unsafe PromptPointResult(Oda.PromptStatus retcode, OdGePoint3d* pt, int stringResult) : this(retcode, pt, (char*)stringResult)
		{
		}

		internal PromptPointResult(PromptStatus status, string result, Point3d value) : base(status, result)
		{
			this.mValue = value;
		}

		internal override sealed void SetValue(object value)
		{
			this.mValue = (Point3d)value;
		}

		public override sealed string ToString(IFormatProvider provider)
		{
			// Gives the status inside "(…,)", then a comma and the point as Point3d formats it
			// under provider.
			return string.Format(provider, "({0},),{1}", Status, mValue);
		}

		public override sealed string ToString()
		{
			return ToString(null);
		}

		public Point3d Value
		{
			get { return this.mValue; }
		}
	}
}
