/*
 * Adds a protected constructor that hands an unmanaged pointer and its auto-delete flag to the
 * base wrapper.
 */
using System;
using System.Runtime.InteropServices;
namespace NordaRia.Windows
{
    public partial class StatusBarItem
    {
        protected StatusBarItem(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }
}
