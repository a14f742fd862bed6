/*
 * Wraps a native navigation-tree node as a managed RXObject. The internal constructor hands the
 * native pointer and the auto-delete flag to the base class, and GetImpObj reads that stored
 * pointer back as the native node type.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.Publishing
{
    [Wrapper("Gc3dDwfNavTreeNode")]
    public sealed class Dwf3dNavigationTreeNode : RXObject
    {
        internal unsafe Gc3dDwfNavTreeNode* GetImpObj()
        {
            // Reinterprets the pointer held by the base class; it is only as valid as the native
            // object it points to.
            return (Gc3dDwfNavTreeNode*)UnmanagedObject.ToPointer();
        }
        internal Dwf3dNavigationTreeNode(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
        public int GetKeys()
        {
            return 0;
        }
        public void SetKeys(int keys)
        {
        }
        public Dwf3dNavigationTreeNodeCollection Children
        {
            get
            {
                return null;
            }
        }
    }
}
