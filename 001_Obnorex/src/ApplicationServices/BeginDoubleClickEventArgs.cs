/*
 * Immutable event data holding the 3D point passed to the internal constructor, read back through
 * Location.
 */
using System;
using NordaRia.Geometry;
namespace NordaRia.ApplicationServices
{
    public sealed class BeginDoubleClickEventArgs : EventArgs
    {
        private Point3d m_location;
        internal BeginDoubleClickEventArgs(Point3d clickPoint)
        {
            m_location = clickPoint;
        }
        public Point3d Location
        {
            get
            {
                return m_location;
            }
        }
    }
}
