// Stand-in for the CAD's viewport drawing context handed to jigs and input-point monitors; the host has no graphics, so it only wraps the context pointer.
using System;
using NordaRia.Runtime;

namespace NordaRia.GraphicsInterface
{
    public partial class ViewportDraw : RXObject
    {
        protected internal ViewportDraw(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
        {
        }
    }
}
