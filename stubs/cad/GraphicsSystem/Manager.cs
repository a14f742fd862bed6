// Stand-in for the CAD's graphics-system manager of a document; the host has no graphics, so it only wraps the manager pointer.
using System;
using NordaRia.Runtime;

namespace NordaRia.GraphicsSystem
{
    public sealed partial class Manager : DisposableWrapper
    {
        internal Manager(IntPtr unmanagedObject) : base(unmanagedObject, false)
        {
        }
    }
}
