/*
 * Reads one jig sample from the command line. The point, angle and distance reads arm the reader
 * with InitGetFlags and the options' keywords, then read a value. They replace an empty answer by
 * the options' default when one is set, and learn any keyword through Keyword; the string read
 * matches keywords itself. Every read ends in Finish, which maps the code to a drag status, lets
 * the options compute the result and stores both status and result, so mLastKeyword must be set
 * before Finish runs.
 */
using System;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	// The host has no cursor to drag with: a jig's sample is one answer typed on the command line,
	// which ends the drag as a click would. The answer sets the drag status and the result of the jig.
	public sealed partial class JigPrompts
	{
		public PromptPointResult AcquirePoint(JigPromptPointOptions options)
		{
			Module1.gcedInitGet(InitGetFlags(options), options.GlobalKeywords());
			Point3d value;
			int rc = Module1.gcedGetPoint(options.UseBasePoint, options.BasePoint, options.PromptText(), out value);
			// An empty answer with a default set counts as a normal answer carrying the default.
			if (rc == Module1.RTNONE && options.DefaultValueWorker != null)
			{
				value = options.DefaultValue;
				rc = Module1.RTNORM;
			}
			// Keyword must run before Finish, because it sets mLastKeyword for the keyword's drag
			// status.
			PromptPointResult result = new PromptPointResult(PromptStatus.OK, Keyword(rc), value);
			return (PromptPointResult)Finish(options, rc, result);
		}

		public PromptResult AcquireString(JigPromptStringOptions options)
		{
			string value;
			int rc = Module1.gcedGetString(true, options.PromptText(), out value);
			// Enter gives an empty string, which becomes the default, or an empty answer when no
			// default is set.
			if (rc == Module1.RTNORM && value.Length == 0)
			{
				rc = options.DefaultValueWorker != null ? Module1.RTNORM : Module1.RTNONE;
				value = options.DefaultValue;
			}
			if (rc == Module1.RTNORM)
			{
				// The string read arms no keywords, so typed text is matched here; with keywords
				// added as "Up Down", typing "up" returns "Up" as a keyword.
				Keyword keyword = FindKeyword(options, value);
				if (keyword != null)
				{
					mLastKeyword = keyword.GlobalName;
					value = keyword.GlobalName;
					rc = Module1.RTKWORD;
				}
			}
			return Finish(options, rc, new PromptResult(PromptStatus.OK, value));
		}

		// 角度は度の数値で読み（AUNITS 0）、ラジアンで返す
		public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
		{
			Module1.gcedInitGet(InitGetFlags(options), options.GlobalKeywords());
			double degrees;
			int rc = Module1.gcedGetReal(options.PromptText(), out degrees);
			// For example, typing 90 gives π/2, about 1.5708; the default below is used as it is,
			// with no conversion.
			double value = degrees * Math.PI / 180.0;
			if (rc == Module1.RTNONE && options.DefaultValueWorker != null)
			{
				value = options.DefaultValue;
				rc = Module1.RTNORM;
			}
			return (PromptDoubleResult)Finish(options, rc, new PromptDoubleResult(PromptStatus.OK, Keyword(rc), value));
		}

		public PromptDoubleResult AcquireDistance(JigPromptDistanceOptions options)
		{
			Module1.gcedInitGet(InitGetFlags(options), options.GlobalKeywords());
			double value;
			int rc = Module1.gcedGetReal(options.PromptText(), out value);
			if (rc == Module1.RTNONE && options.DefaultValueWorker != null)
			{
				value = options.DefaultValue;
				rc = Module1.RTNORM;
			}
			return (PromptDoubleResult)Finish(options, rc, new PromptDoubleResult(PromptStatus.OK, Keyword(rc), value));
		}

		private string mLastKeyword;

		// initget flags from the jig's input controls: 1 no null, 2 no zero, 4 no negative
		private static int InitGetFlags(JigPromptOptions options)
		{
			UserInputControls controls = options.UserInputControls;
			int flags = (controls & UserInputControls.NullResponseAccepted) != 0 ? 0 : Module1.RSG_NONULL;
			if ((controls & UserInputControls.NoZeroResponseAccepted) != 0)
				flags |= Module1.RSG_NOZERO;
			if ((controls & UserInputControls.NoNegativeResponseAccepted) != 0)
				flags |= Module1.RSG_NONEG;
			return flags;
		}

		private string Keyword(int rc)
		{
			// Cleared first so that a non-keyword answer leaves no earlier keyword behind for
			// Finish.
			mLastKeyword = null;
			if (rc != Module1.RTKWORD)
				return null;
			string keyword;
			Module1.gcedGetInput(out keyword);
			mLastKeyword = keyword;
			return keyword;
		}

		private static Keyword FindKeyword(JigPromptOptions options, string text)
		{
			foreach (Keyword keyword in options.Keywords)
			{
				// Only enabled keywords match, by local or global name ignoring case, and the
				// first match wins.
				if (keyword.Enabled && (string.Equals(keyword.LocalName, text, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(keyword.GlobalName, text, StringComparison.OrdinalIgnoreCase)))
					return keyword;
			}
			return null;
		}

		// command-line status -> drag status (keywords: kKW1 + index) -> result status
		private PromptResult Finish(JigPromptOptions options, int rc, PromptResult result)
		{
			GcEdJig.DragStatus status;
			switch (rc)
			{
				case Module1.RTNORM:
					status = GcEdJig.DragStatus.kNormal;
					break;
				case Module1.RTNONE:
					status = GcEdJig.DragStatus.kNull;
					break;
				case Module1.RTKWORD:
					// The third keyword in the list, at index 2, gives kKW1 + 2.
					status = GcEdJig.DragStatus.kKW1 + KeywordIndex(options, mLastKeyword);
					break;
				default:
					status = GcEdJig.DragStatus.kCancel;
					break;
			}
			options.CalculateResult(status, result);
			mDragStatus = status;
			mResult = result;
			return result;
		}

		private static int KeywordIndex(JigPromptOptions options, string globalName)
		{
			for (int i = 0; i < options.Keywords.Count; i++)
			{
				if (options.Keywords[i].GlobalName == globalName)
					return i;
			}
			// A name not in the list gives index 0, which is the first keyword's status.
			return 0;
		}
	}
}
