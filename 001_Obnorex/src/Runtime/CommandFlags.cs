/*
 * Command option bits combined with OR; for example, Transparent | UsePickSet is 3. Modal is 0, so
 * it is the value when no bit is set, and HasFlag(Modal) is true for every value.
 */
using System;

namespace NordaRia.Runtime
{
	[Flags]
	public enum CommandFlags
	{
		Modal = 0,
		Transparent = 1,
		UsePickSet = 2,
		Redraw = 4,
		NoPerspective = 8,
		NoMultiple = 0x10,
		NoTileMode = 0x20,
		NoPaperSpace = 0x40,
		PlotOnly = 0x80,
		NoOem = 0x100,
		Undefined = 0x200,
		InProgress = 0x400,
		Defun = 0x800,
		NoNewStack = 0x10000,
		NoInternalLock = 0x20000,
		DocReadLock = 0x80000,
		DocExclusiveLock = 0x100000,
		Session = 0x200000,
		Interruptible = 0x400000,
		NoHistory = 0x800000,
		NoUndoMarker = 0x1000000,
		NoBlockEditor = 0x2000000,
		NoActionRecording = 0x4000000,
		ActionMacro = 0x8000000
	}
}
