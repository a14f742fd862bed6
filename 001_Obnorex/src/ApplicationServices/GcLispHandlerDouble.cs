/*
 * Internal callback variant that takes a ResultBuffer and returns a double.
 */
using NordaRia.DatabaseServices;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace NordaRia.ApplicationServices
{
	internal delegate double GcLispHandlerDouble(ResultBuffer args);
}
