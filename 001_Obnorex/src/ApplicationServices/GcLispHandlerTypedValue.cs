/*
 * Internal callback variant that takes a ResultBuffer and returns a TypedValue.
 */
using NordaRia.DatabaseServices;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace NordaRia.ApplicationServices
{
	internal delegate TypedValue GcLispHandlerTypedValue(ResultBuffer args);
}
