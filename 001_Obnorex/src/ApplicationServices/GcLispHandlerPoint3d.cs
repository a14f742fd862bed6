/*
 * Internal callback variant that takes a ResultBuffer and returns a Point3d from the Geometry
 * namespace.
 */
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace NordaRia.ApplicationServices
{
	internal delegate Point3d GcLispHandlerPoint3d(ResultBuffer args);
}
