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
				mbUseBasePoint = true;
			}
		}

		public PromptAngleOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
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

		public new bool AllowNone
		{
			get { return base.AllowNone; }
			set { base.AllowNone = value; }
		}

		public new bool UseDefaultValue
		{
			get { return base.UseDefaultValue; }
			set { base.UseDefaultValue = value; }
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
			return Converter.AngleToString(DefaultValue);
		}

		// 角度はコマンドラインの getangle で聞く（ラジアンで返る）
		internal override PromptResult DoIt()
		{
			int flags = AllowNoneWorker ? 0 : Module1.RSG_NONULL;
			Module1.gcedInitGet(flags, GlobalKeywords());
			double angle;
			int rc = Module1.gcedGetAngle(mbUseBasePoint, mBasePoint, PromptText(), out angle);
			string keyword;
			Module1.gcedGetInput(out keyword);
			if (rc == Module1.RTNONE && HasDefault)
				return new PromptDoubleResult(PromptStatus.OK, null, DefaultValue);
			return new PromptDoubleResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, rc == Module1.RTNORM ? angle : 0.0);
		}
	}
}
