/*
 * Delegate taking an object and an enable flag; both the flag and the bool result marshal as one
 * byte (U1).
 */
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
	[return: MarshalAs(UnmanagedType.U1)]
	public delegate bool EnableWinFormHandler(object o, [MarshalAs(UnmanagedType.U1)] bool enable);
}
