/*
 * Status bar pane wrapping an unmanaged GcPane, built through the internal Create factory.
 * GetImpObj2 reads the same pointer that the base's GetImpObj casts to GcStatusBarItem.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    [Wrapper("GcPane")]
    public sealed class Pane : StatusBarItem
    {
        internal static Pane Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
        {
            return new Pane(unmanagedPointer, autoDelete);
        }
        internal unsafe GcPane* GetImpObj2()
        {
            return (GcPane*)UnmanagedObject.ToPointer();
        }
        protected Pane(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }
}
