/*
 * Event data for point-monitor handlers. The constructor keeps the native input, result and
 * monitor pointers, and wraps the input pointer in an InputPointContext, which is the only member
 * exposed.
 */
using System;
using NordaRia.Runtime;
using NordaRia.GraphicsInterface;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
    public sealed class PointMonitorEventArgs : EventArgs
    {
        InputPointContext mpContext;

        unsafe GcMgPointMonitor* mpMonitor;

        unsafe GcEdInputPoint* mpInputParams;
        unsafe GcEdInputPointMonitorResult* mpResultParams;
#region Constructors
        unsafe internal PointMonitorEventArgs(GcEdInputPoint* pInputParams, GcEdInputPointMonitorResult* pResultParams, GcMgPointMonitor* pMonitor)
        {
            mpMonitor       = pMonitor;
            mpInputParams   = pInputParams;
            mpResultParams  = pResultParams;  
            // Context shares mpInputParams, so its getters read the same native input the monitor
            // was called with.
            mpContext       = new InputPointContext { mpImp = mpInputParams };
        }
#endregion // Constructors

        public InputPointContext Context
        {
            get { return mpContext; }
        }
    }
}
