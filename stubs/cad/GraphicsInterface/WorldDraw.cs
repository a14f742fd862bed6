// Stand-in for the CAD's world drawing context handed to jigs; the host has no graphics, so it only wraps the context pointer.
using System;
using NordaRia.Runtime;

namespace NordaRia.GraphicsInterface
{
    public partial class WorldDraw : RXObject
    {
        protected internal WorldDraw(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
        {
        }
    }
}
