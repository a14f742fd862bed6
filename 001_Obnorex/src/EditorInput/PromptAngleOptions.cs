/*
 * Options for asking an angle on the command line, with an optional base point taken only from the
 * native constructor, and a default angle in radians that is used on an empty answer.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class PromptAngleOptions : PromptEditorOptions
	{
		private Point3d mBasePoint;
		private bool mbUseBasePoint;

		internal unsafe PromptAngleOptions(OdGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords, [MarshalAs(UnmanagedType.U1)] bool useAngleBase) : base(promptString, initGetFlags, pKeywords)
		{
			if (pointIn != null)
			{
				mBasePoint = new Point3d(pointIn->x, pointIn->y, pointIn->z);
				// Only a native base point turns the base point on; the public constructor leaves
				// it off.
				mbUseBasePoint = true;
			}
		}

		public PromptAngleOptions(string message) : base(message)
		{
		}

		/// <summary>The default angle in radians.</summary>
		public double DefaultValue
		{
			get { return (double)base.DefaultValueWorker; }
			set { base.DefaultValueWorker = value; }
		}

		protected internal override string GetDefaultValueString()
		{
			return Converter.AngleToString(DefaultValue);
		}

		// 角度はコマンドラインの getangle で聞く（ラジアンで返る）
		internal override PromptResult DoIt()
		{
			Module1.gcedInitGet(AllowNoneWorker ? 0 : Module1.RSG_NONULL, GlobalKeywords());
			double angle;
			int rc = Module1.gcedGetAngle(mbUseBasePoint, mBasePoint, PromptText(), out angle);
			string keyword;
			Module1.gcedGetInput(out keyword);
			// An empty answer is allowed when a default exists, since AllowNoneWorker counts
			// HasDefault, and it then returns that default.
			if (rc == Module1.RTNONE && HasDefault)
				return new PromptDoubleResult(PromptStatus.OK, null, DefaultValue);
			return new PromptDoubleResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, rc == Module1.RTNORM ? angle : 0.0);
		}
	}
}
