/*
 * Declares a sealed status bar item marked as the wrapper for GcTrayItem; its only constructor is
 * private and hands pointer and auto-delete flag to StatusBarItem.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    [Wrapper("GcTrayItem")]
    public sealed class TrayItem : StatusBarItem
    {
        private TrayItem(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }
}
