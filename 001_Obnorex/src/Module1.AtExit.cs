/*
 * Keeps growable lists of function pointers in unmanaged HGlobal memory, an _m list and an
 * app-domain list, with begin and end pointers stored in EncodePointer form. An init method
 * allocates an empty 32-entry block once, guarded by a first-thread check. _atexit_helper then
 * appends under a member lock: it decodes the bounds, grows the block when full, writes the entry
 * and re-encodes the bounds. Two helpers resolve this module's handle and turn a method token into
 * a native function pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
internal partial class Module1
{
    /// <summary>
    /// Encoded pointer one past the last stored entry; FixedAddressValueType keeps the static at
    /// one address so its address can be handed to _atexit_helper.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    [FixedAddressValueType]
    internal static unsafe uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    public static extern unsafe void* EncodePointer(void* _Ptr);
    /// <summary>
    /// Appends func to the list whose size, end and begin are passed by address. Returns 0 on
    /// success, and -1 for a null func, when the lock is not acquired, or when the outer
    /// OutOfMemoryException is caught.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        bool flag = true;
        if (func == null)
        {
            return -1;
        }
        if (_memberlock_acquire() == flag)
        {
            try
            {
                delegate*<void>* ptr;
                delegate*<void>* ptr2;
                ptr = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                ptr2 = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                int num = (int)ptr2 - (int)ptr;
                // Each entry counts as 4 bytes, so num >> 2 is the entry count. Growth happens
                // only when that count reaches capacity: with capacity 32, 31 entries pass
                // straight through and 32 trigger growth.
                if ((uint)(*(int*)__pexit_list_size - 1) < (uint)(num >> 2))
                {
                    try
                    {
                        // New byte size is the current size plus at most 2048 bytes: capacity 32
                        // gives 128 + 128 = 256 bytes (64 entries), capacity 1000 gives 4000 +
                        // 2048 = 6048 bytes (1512 entries).
                        uint num2 = (uint)(*(int*)__pexit_list_size * 4);
                        uint num3;
                        if (num2 < 2048u)
                        {
                            num3 = num2;
                        }
                        else
                        {
                            num3 = 2048u;
                        }
                        IntPtr intPtr = new IntPtr((int)(num2 + num3));
                        IntPtr intPtr2 = new IntPtr(ptr);
                        uint num4;
                        checked
                        {
                            IntPtr intPtr3 = Marshal.ReAllocHGlobal(intPtr2, intPtr);
                            // ReAllocHGlobal may move the block, so the end pointer is rebuilt
                            // from the new base plus the saved byte offset.
                            ptr2 = (delegate*<void>*)(unchecked((nint)intPtr3.ToPointer()) + unchecked((nint)num));
                            ptr = (delegate*<void>*)intPtr3.ToPointer();
                            num4 = (uint)(*(int*)__pexit_list_size);
                        }
                        uint num5;
                        // Capacity grows by min(size, 512) entries, matching the byte growth
                        // above: 32 becomes 64, and 1000 becomes 1512.
                        if (512u < num4)
                        {
                            num5 = 512u;
                        }
                        else
                        {
                            num5 = num4;
                        }
                        checked
                        {
                            *(int*)__pexit_list_size = (int)(num4 + num5);
                        }
                    }
                    catch (OutOfMemoryException)
                    {
                        // If the large reallocation fails, it retries with a block only two
                        // entries larger than the current capacity, for example 64 * 4 + 8 = 264
                        // bytes.
                        IntPtr intPtr4 = new IntPtr(*(int*)__pexit_list_size * 4 + 8);
                        IntPtr intPtr5 = new IntPtr(ptr);
                        IntPtr intPtr6;
                        checked
                        {
                            intPtr6 = Marshal.ReAllocHGlobal(intPtr5, intPtr4);
                            // Rebases the end pointer by the distance the block moved.
                            ptr2 = (delegate*<void>*)(unchecked((nint)intPtr6.ToPointer()) - unchecked((nint)ptr) + unchecked((nint)ptr2));
                            ptr = (delegate*<void>*)intPtr6.ToPointer();
                        }
                        checked
                        {
                            *(int*)__pexit_list_size = *(int*)__pexit_list_size + 4;
                        }
                    }
                }
                // Writes func into the first free slot and advances the end pointer by one 4-byte
                // entry; both bounds are then re-encoded and stored back.
                checked
                {
                    *ptr2 = func;
                    ptr2 = (delegate*<void>*)((nint)ptr2 + 4);
                }
                delegate*<void> ptr3 = func;
                *__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr);
                *__ponexitend_e = (delegate*<void>*)EncodePointer(ptr2);
                if (ptr3 != null)
                {
                    return 0;
                }
                return -1;
            }
            catch (OutOfMemoryException)
            {
            }
            finally
            {
                // Runs on every path after the lock is acquired, including the swallowed
                // OutOfMemoryException.
                _memberlock_release();
            }
        }
        return -1;
    }
    /// <summary>
    /// Allocates 128 bytes (32 entries) for the _m list and sets end equal to begin so the list
    /// starts empty, then returns 1. When the first-thread guard is not true, it leaves the list
    /// untouched and returns 0.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (_first_thread_state_memberlock_init_guard_var() == flag)
        {
            __onexitbegin_m = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(32 * 4).ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Same setup as _initatexit_m for the app-domain list, but returns 1 whether or not it
    /// allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        if (_first_thread_state_memberlock_init_guard_var() == flag)
        {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(32 * 4).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Reinterprets the pointer value as a metadata method token, resolves it in the module that
    /// defines ThisModule, and returns that method's native entry point.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> GetFunctionPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)GetModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }
}
