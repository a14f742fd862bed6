// Stand-in for the CAD core's natives: the editor exports that NordaRia.Runtime.Interop passes on, and its status checks.
// Files in NordaRia.* namespaces name it unqualified (Interop.x); the global alias lets them find it.
global using Interop = NordaRia.Runtime.Interop;

namespace NordaRia.Runtime
{
	internal static unsafe class Interop
	{
		private const int RTNORM = 5100;
		private static int s_commandVersion = 1;

		// throws the status when it is not OK
		internal static void Check(int status)
		{
			if (status != 0)
				throw new Exception((ErrorStatus)status);
		}

		internal static void Check(ErrorStatus status)
		{
			Check((int)status);
		}

		// throws when an ads function did not return RTNORM
		internal static void CheckAds(int status)
		{
			if (status != RTNORM)
				throw new Exception(ErrorStatus.InvalidInput, "ads request failed: " + status);
		}

		// the number of the viewport window at a screen point: this host has no windows
		internal static int gcedGetWinNum(int x, int y)
		{
			return 0;
		}

		// the host's drawings have only model space
		internal static ErrorStatus gcedMspace()
		{
			return ErrorStatus.OK;
		}

		internal static ErrorStatus gcedPspace()
		{
			return ErrorStatus.NotApplicable;
		}

		// the current view: there is no display, so no view
		internal static GcDbViewTableRecord* gcedGetCurrentView()
		{
			return null;
		}

		// regeneration and redraw: nothing is displayed
		internal static void gcedPostRegenAll()
		{
		}

		internal static int gcedRedraw(long* ent, int mode)
		{
			return RTNORM;
		}

		// there are no tiled viewports to copy to or from the viewport table
		internal static ErrorStatus gcedVports2VportTableRecords()
		{
			return ErrorStatus.OK;
		}

		internal static ErrorStatus gcedVportTableRecords2Vports()
		{
			return ErrorStatus.OK;
		}

		// the version the next command runs in
		internal static int gcedInitCommandVersion(byte version)
		{
			s_commandVersion = version;
			return RTNORM;
		}

		internal static int gcedGetCommandVersion()
		{
			return s_commandVersion;
		}

		// the command prompt comes back when the output is flushed
		internal static void gcedPostCommandPrompt()
		{
			Module1.CommandOutput.Flush();
		}

		// layer changes would be shown on the display, which this host does not have
		internal static int applyCurDwgLayerTableChanges()
		{
			return (int)ErrorStatus.OK;
		}

		// 1 while a drag sequence runs (PointInput.cs)
		internal static int gcedIsDragging()
		{
			return Module1.s_dragging ? 1 : 0;
		}
	}
}
