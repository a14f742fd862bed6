/*
 * Internal callback variant that takes a ResultBuffer and returns a bool marshaled as a single
 * byte.
 */
using NordaRia.DatabaseServices;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal delegate bool GcLispHandlerBoolean(ResultBuffer args);
}
