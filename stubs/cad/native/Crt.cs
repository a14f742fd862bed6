// Stand-in for the CAD core's natives: the C and C++/CLI runtime (memory, wide strings, errors, exit lists, module startup types).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

// Initialisation progress of the mixed-mode module (<CrtImplementationDetails>::Progress).
internal enum Progress { NotStarted, Started, Finished }

internal enum __scrt_native_startup_state { not_initialized }

// Thrown when the mixed-mode module fails to load.
internal class ModuleLoadException : Exception
{
	internal ModuleLoadException(string message) : base(message) { }

	internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
}

// Thrown when cleaning up after a failed module load fails too.
internal class ModuleLoadExceptionHandlerException : ModuleLoadException
{
	internal Exception NestedException { get; }

	internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
	{
		NestedException = nestedException;
	}
}

// Marker type of the mixed-mode module (its Module gives the module handle).
internal static class ThisModule { }

// C runtime: memory, strings, errors and the module's exit lists.
internal unsafe partial class Module1
{
	// operator new / malloc: blocks come from the native heap (addresses fit the glue's 32-bit slots)
	internal static void* @new(uint size)
	{
		return NativeHeap.Alloc(size == 0u ? 1u : size);
	}

	// operator new
	internal static void* OperatorNew(uint size)
	{
		return @new(size);
	}

	// operator delete
	internal static void delete(void* p)
	{
		NativeHeap.Free(p);
	}

	// sized operator delete
	internal static void delete(void* p, uint size)
	{
		NativeHeap.Free(p);
	}

	// operator delete
	internal static void OperatorDelete(void* p)
	{
		NativeHeap.Free(p);
	}

	internal static void OperatorDelete(uint p)
	{
		NativeHeap.Free((void*)p);
	}

	internal static void free(uint p)
	{
		NativeHeap.Free((void*)p);
	}

	// operator delete used while unwinding a failed constructor
	internal static void OperatorDeleteOnUnwind(void* p)
	{
		delete(p);
	}

	// calls the deleting destructor of a half-constructed object during unwinding
	internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* obj)
	{
		dtor(obj);
	}

	internal static void memmove(void* destination, void* source, uint count)
	{
		Buffer.MemoryCopy(source, destination, count, count);
	}

	internal static int wcslen(char* s)
	{
		int n = 0;
		while (s[n] != '\0')
			n++;
		return n;
	}

	// wcscpy_s: copies with the terminator; a too small buffer gets an empty string (ERANGE)
	internal static int wcscpy_s(char* destination, uint size, char* source)
	{
		// Errors only return EINVAL (22) or ERANGE (34). The CRT first calls the invalid-parameter
		// handler, which by default ends the process.
		if (destination == null || size == 0u)
			return 22;
		if (source == null)
		{
			*destination = '\0';
			return 22;
		}
		int length = wcslen(source);
		if ((uint)length >= size)
		{
			*destination = '\0';
			return 34;
		}
		Buffer.MemoryCopy(source, destination, size * 2L, (length + 1) * 2L);
		return 0;
	}

	internal static int wcscat_s(char* destination, uint size, char* source)
	{
		// A null source leaves the destination as it is, where the CRT's wcscat_s empties it. No
		// error here calls the invalid-parameter handler.
		if (destination == null || size == 0u || source == null)
			return 22;
		int start = 0;
		while (start < size && destination[start] != '\0')
			start++;
		if (start == size)
			return 22;
		int length = wcslen(source);
		if ((uint)(start + length) >= size)
		{
			*destination = '\0';
			return 34;
		}
		Buffer.MemoryCopy(source, destination + start, (size - start) * 2L, (length + 1) * 2L);
		return 0;
	}

	// copies a NUL-terminated string into a block of the native heap
	internal static char* DuplicateWideString(char* source)
	{
		if (source == null)
			return null;
		int length = wcslen(source);
		char* copy = (char*)@new((uint)(length + 1) * 2u);
		Buffer.MemoryCopy(source, copy, (length + 1) * 2L, (length + 1) * 2L);
		return copy;
	}

	// writes a string into a caller's buffer of 'size' characters (truncated, always terminated)
	internal static void CopyToBuffer(string text, char* buffer, uint size)
	{
		if (buffer == null || size == 0u)
			return;
		int n = (int)Math.Min((uint)text.Length, size - 1u);
		for (int i = 0; i < n; i++)
			buffer[i] = text[i];
		buffer[n] = '\0';
	}

	// _com_issue_error: raises the COM error as an exception
	internal static void _com_issue_error(int hr)
	{
		throw new COMException("COM error 0x" + hr.ToString("X8"), hr);
	}

	// AtlThrow
	internal static void AtlThrow(int hr)
	{
		if (hr == -2147024882)
			throw new OutOfMemoryException();
		throw new COMException("ATL error 0x" + hr.ToString("X8"), hr);
	}

	internal static void _invalid_parameter_noinfo_noreturn()
	{
		// The CRT function ends the process, but here a catchable exception is thrown.
		throw new ArgumentException("invalid parameter passed to a C runtime function");
	}

	// structured exceptions surface as SEHException with the exception code
	internal static void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, void* lpArguments)
	{
		// The flags and arguments are ignored. Only the code reaches the SEHException, and even a
		// continuable exception unwinds.
		throw new SEHException("native exception 0x" + dwExceptionCode.ToString("X8"));
	}

	internal static void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
	}

	// std::exception_ptr: the first slot holds a GCHandle to the exception
	internal static void __ExceptionPtrCopy(void* destination, void* source)
	{
		int handle = *(int*)source;
		*(int*)destination = handle == 0 ? 0 : (int)GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(handle)).Target));
		*(int*)((byte*)destination + 4) = 0;
	}

	internal static void __ExceptionPtrDestroy(void* p)
	{
		int handle = *(int*)p;
		if (handle != 0)
			GCHandle.FromIntPtr(new IntPtr(handle)).Free();
		*(int*)p = 0;
	}

	// exit list of the native part (atexit), run by _cexit in reverse order
	private static readonly List<IntPtr> s_atexit = new List<IntPtr>();

	internal static int _atexit_m(delegate*<void> func)
	{
		if (func == null)
			return -1;
		lock (s_atexit)
			s_atexit.Add((IntPtr)func);
		return 0;
	}

	internal static void _cexit()
	{
		while (true)
		{
			IntPtr func;
			lock (s_atexit)
			{
				if (s_atexit.Count == 0)
					return;
				func = s_atexit[s_atexit.Count - 1];
				s_atexit.RemoveAt(s_atexit.Count - 1);
			}
			((delegate*<void>)func)();
		}
	}

	// exit list of the managed module (filled by _atexit_helper through the encoded begin/end pointers)
	internal static delegate*<void>* __onexitbegin_m;
	internal static delegate*<void>* __onexitend_m;
	internal static uint __exit_list_size_m;

	private static void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end)
	{
		if (begin == null)
			return;
		delegate*<void>* first = (delegate*<void>*)DecodeExitPointer(begin);
		delegate*<void>* last = (delegate*<void>*)DecodeExitPointer(end);
		while (last > first)
		{
			last = (delegate*<void>*)((byte*)last - 4);
			delegate*<void> func = *last;
			if (func != null)
				func();
		}
		Marshal.FreeHGlobal(new IntPtr(first));
		begin = null;
		end = null;
	}

	// the lists keep their pointers encoded; EncodePointer of this process is the identity
	private static void* DecodeExitPointer(void* p)
	{
		return p;
	}

	internal static void _exit_callback()
	{
		RunExitList(ref __onexitbegin_m, ref __onexitend_m);
	}

	internal static void _app_exit_callback()
	{
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
	}

	// the member lock that guards the exit lists
	private static object s_memberLock;

	internal static bool _first_thread_state_memberlock_init_guard_var()
	{
		if (s_memberLock == null)
			Interlocked.CompareExchange(ref s_memberLock, new object(), null);
		return true;
	}

	internal static bool _memberlock_acquire()
	{
		_first_thread_state_memberlock_init_guard_var();
		Monitor.Enter(s_memberLock);
		return true;
	}

	internal static void _memberlock_release()
	{
		Monitor.Exit(s_memberLock);
	}
}

// C++/CLI module startup state (the glue's LanguageSupport and lock functions drive it).
internal unsafe partial class Module1
{
	// progress of the initialisation steps: vtables, native, per process, default domain
	internal static Progress bvp, bvy, bvs, bwb;
	// initialized, native initialized, native startup done, default domain initialized, per-process initialized
	internal static bool bvt, bvv, bvz, bwa, bwc;
	// uninitialize pending, exit guard, module references, lock references
	internal static int bvx, bvr, bvw, bwp;
	// GCHandle of the module lock object
	internal static void* bwo;

	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
	// no DllMain call is in progress
	internal static int __scrt_native_dllmain_reason = -1;

	// the array destructor iterator: destroys count elements of size bytes, last first
	internal static void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
	{
		byte* element = (byte*)ptr + size * count;
		while (count-- > 0u)
		{
			element -= size;
			destructor(element);
		}
	}

	// the module is loaded in the default domain
	internal static bool IsInDefaultDomain()
	{
		return AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	// the module is loaded in another domain
	internal static bool IsNotInDefaultDomain()
	{
		return !AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	// initialisation in the default domain
	internal static void InitializeDefaultDomain()
	{
		bwb = Progress.Started;
		bwa = true;
		bwb = Progress.Finished;
	}

	// LanguageSupport::_Initialize: vtables, native code, the process, the default domain, then the unload events
	internal static void LanguageSupportInitializeCore(LanguageSupport* support)
	{
		bvp = Progress.Finished;
		bvy = Progress.Started;
		bvv = true;
		bvy = Progress.Finished;
		bvs = Progress.Started;
		bwc = true;
		bvz = true;
		bvs = Progress.Finished;
		if (IsInDefaultDomain())
			InitializeDefaultAppDomain(support);
		InitializeUninitializer(support);
		bvx = 1;
		bvt = true;
	}

	// the last module reference is gone: native clean-up
	internal static void UninitializeNative()
	{
		_cexit();
		__scrt_current_native_startup_state = __scrt_native_startup_state.not_initialized;
		bvz = false;
		bvv = false;
		bwc = false;
		bvt = false;
	}

	internal static void StoreLockObject(object value)
	{
		if (bwo != null)
			FreeLockHandle();
		bwo = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static object GetLockObject()
	{
		return bwo == null ? null : GCHandle.FromIntPtr(new IntPtr(bwo)).Target;
	}

	internal static void FreeLockHandle()
	{
		if (bwo != null)
			GCHandle.FromIntPtr(new IntPtr(bwo)).Free();
		bwo = null;
	}
}
