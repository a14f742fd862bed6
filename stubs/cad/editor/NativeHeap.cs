// Stand-in for the CAD core's native heap (odrxAlloc/odrxFree): blocks come from one region mapped below 2 GB, so that
// the decompiled glue, which keeps pointers in 32-bit int slots, reads them back unchanged in a 64-bit process.
using System;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
    private const int PROT_READ = 1, PROT_WRITE = 2, MAP_PRIVATE = 2, MAP_ANONYMOUS = 0x20, MAP_FIXED_NOREPLACE = 0x100000;
    private const long RegionSize = 64L << 20;

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    private static byte* s_region;
    private static long s_top;
    // 解放済みブロック: 先頭 8 バイトにブロック長、次の 8 バイトに次の空きブロック
    private static byte* s_free;

    private static void Reserve()
    {
        for (long hint = 0x10000000; hint < 0x70000000 && s_region == null; hint += 0x10000000)
        {
            IntPtr p = mmap(new IntPtr(hint), (UIntPtr)(ulong)RegionSize, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, IntPtr.Zero);
            if (p.ToInt64() == hint)
                s_region = (byte*)p;
        }
        if (s_region == null)
            throw new OutOfMemoryException("no native memory below 2 GB");
    }

    /// <summary>
    /// Every block comes back zero-filled, which odrxAlloc, like malloc, does not promise. All
    /// blocks share one fixed 64 MB region, and Alloc throws once it is used up.
    /// </summary>
    internal static void* Alloc(uint size)
    {
        lock (typeof(NativeHeap))
        {
            if (s_region == null)
                Reserve();
            long total = ((size + 15L) & ~15L) + 16;
            for (byte* prev = null, block = s_free; block != null; prev = block, block = *(byte**)(block + 8))
            {
                if (*(long*)block >= total)
                {
                    if (prev == null)
                        s_free = *(byte**)(block + 8);
                    else
                        *(byte**)(prev + 8) = *(byte**)(block + 8);
                    for (long i = 16; i < *(long*)block; i++) block[i] = 0;
                    return block + 16;
                }
            }
            if (s_top + total > RegionSize)
                throw new OutOfMemoryException();
            byte* b = s_region + s_top;
            s_top += total;
            *(long*)b = total;
            return b + 16;
        }
    }

    internal static void Free(void* p)
    {
        if (p == null)
            return;
        lock (typeof(NativeHeap))
        {
            byte* block = (byte*)p - 16;
            *(byte**)(block + 8) = s_free;
            s_free = block;
        }
    }
}

internal unsafe partial class Module1
{
    internal static void* odrxAlloc(uint s) => NativeHeap.Alloc(s);

    internal static void odrxFree(void* p) => NativeHeap.Free(p);
}
