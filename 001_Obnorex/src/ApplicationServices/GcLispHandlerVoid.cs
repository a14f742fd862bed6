/*
 * Internal callback variant that consumes a ResultBuffer and returns nothing.
 */
using NordaRia.DatabaseServices;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace NordaRia.ApplicationServices
{
	internal delegate void GcLispHandlerVoid(ResultBuffer args);
}
