using System;
using System.Runtime.InteropServices;
using NordaRia.PlottingServices;

internal partial class Module1
{
    internal static unsafe void* czf(fp* a, uint A_0)
    {
        cxk((fp.Buffer*)(*(int*)a - 16));
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)a, 4u);
        }
        return (void*)a;
    }

    internal static unsafe GcPlDSDEntry* czh(fp* a, int index)
    {
        czl(a);
        return (GcPlDSDEntry*)(index * 8 + *(int*)a);
    }

    internal static unsafe void czi(fp* a)
    {
        GcPlDSDEntry* b = czp(a);
        czk(a, czq(a), b);
    }

    internal static unsafe GcPlDSDEntry* czm(fp* a) => czp(a);

    internal static unsafe GcPlDSDEntry* czn(fp* a) => czq(a);

    internal static unsafe void cyt(GcPlDSDEntry* pDestination, int numObjects)
    {
        if (numObjects != 0)
        {
            GcPlDSDEntry* current = (GcPlDSDEntry*)(numObjects * 8 + (nint)pDestination);
            do
            {
                numObjects--;
                current = (GcPlDSDEntry*)((nint)current - 8);
                esq(current);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe fp* czu(fp* a, int logLength)
    {
        cye(a, logLength);
        return a;
    }

    internal static unsafe GcPlDSDEntry* fbe(fp* a) => (GcPlDSDEntry*)(*(int*)a);

    internal static unsafe void czv(OdGeBoundBlock2d* a)
    {
        etd((OdGeEntity2d*)a);
    }

    internal static unsafe void czw(jf* a)
    {
        dab((jf.Buffer*)(*(int*)a - 16));
    }

    internal static unsafe char** czy(jf* a, int index)
    {
        daf(a);
        return (char**)(index * 4 + *(int*)a);
    }

    internal static unsafe void daa(jf.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe char** dad(jf.Buffer* a) => (char**)((nint)a + 16);

    internal static unsafe jf.Buffer* dae(jf* a) => (jf.Buffer*)(*(int*)a - 16);

    internal static unsafe void dai(jf* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        jf.Buffer* oldBuffer = (jf.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        char** source;
        int remaining;
        int copyLength;
        jf.Buffer* newBuffer = dak(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (char**)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                *(int*)(offset + (nint)source) = *(int*)source;
                source = (char**)((nint)source + 4);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        dab(oldBuffer);
    }

    internal static unsafe void daj(char** objects, int numObjects)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dam() => false;

    internal static unsafe void daj(char** pObject)
    {
    }

    internal static unsafe void dan(char** pDestination, char** pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                *(int*)(offset + (nint)pSource) = *(int*)pSource;
                pSource = (char**)((nint)pSource + 4);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void dap(char** pObject, char** value)
    {
        *(int*)pObject = *(int*)value;
    }

    internal static unsafe OdGePoint2d* daq(OdGePoint2d* a)
    {
        *(double*)a = 0d;
        *(double*)((nint)a + 8) = 0d;
        return a;
    }

    internal static unsafe void* dar(jh* a, uint A_0)
    {
        dax((jh.Buffer*)(*(int*)a - 16));
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)a, 4u);
        }
        return (void*)a;
    }

    internal static unsafe void das(jh* a)
    {
        dax((jh.Buffer*)(*(int*)a - 16));
    }

    internal static unsafe GcPlPlotConfigInfo* dau(jh* a, int index)
    {
        dbb(a);
        return (GcPlPlotConfigInfo*)(index * 8 + *(int*)a);
    }

    internal static unsafe void daw(jh.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe GcPlPlotConfigInfo* daz(jh.Buffer* a) => (GcPlPlotConfigInfo*)((nint)a + 16);

    internal static unsafe jh.Buffer* dba(jh* a) => (jh.Buffer*)(*(int*)a - 16);

    internal static unsafe void dbe(jh* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        jh.Buffer* oldBuffer = (jh.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        GcPlPlotConfigInfo* source;
        int remaining;
        int copyLength;
        jh.Buffer* newBuffer = dbg(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (GcPlPlotConfigInfo*)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                eth((GcPlPlotConfigInfo*)(offset + (nint)source), source);
                source = (GcPlPlotConfigInfo*)((nint)source + 8);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        dax(oldBuffer);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dbi() => false;

    internal static unsafe void dbj(GcPlPlotConfigInfo* pDestination, GcPlPlotConfigInfo* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                eth((GcPlPlotConfigInfo*)(offset + (nint)pSource), pSource);
                pSource = (GcPlPlotConfigInfo*)((nint)pSource + 8);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void dbk(GcPlPlotConfigInfo* pObject, GcPlPlotConfigInfo* value)
    {
        eth(pObject, value);
    }

    internal static unsafe void* dbl(GcPlPlotFactory* a, uint A_0)
    {
        etq(a);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)a, 1u);
        }
        return (void*)a;
    }

    internal static unsafe GcPlPlotPageInfo* dbm(jj* a) => (GcPlPlotPageInfo*)(*(int*)a);

    internal static unsafe int dbp(jk* a) => ely((OdRefCounter*)((nint)a + 8));

    internal static unsafe void dbr(jk* a)
    {
        elw((OdRefCounter*)((nint)a + 8));
    }

    internal static unsafe jj* dbt(jj* a, GcPlPlotPageInfo* pObject, OdRxObjMod __unnamed001)
    {
        *(int*)a = (int)pObject;
        return a;
    }

    internal static unsafe void dbv(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void* dbw(uint s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void dby(jk* a)
    {
        eul((GcPlPlotPageInfo*)a);
    }

    internal static unsafe void dbz(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void dcd(CPlotReactor* a, GcPlPlotProgress* pPlotProgress, GcPlPlotReactor.PlotType type)
    {
        BeginPlotEventArgs arg = new BeginPlotEventArgs(new PlotProgress(new IntPtr((void*)pPlotProgress), false), (PlotType)type);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_BeginPlot(plotReactorManager, arg);
    }

    internal static unsafe void dce(CPlotReactor* a, GcPlPlotInfo* plotInfo, char* pDocname, int nCopies, [MarshalAs(UnmanagedType.U1)] bool bPlotToFile, char* pFilename)
    {
        string docName = new string(pDocname);
        string fileName = new string(pFilename);
        BeginDocumentEventArgs arg = new BeginDocumentEventArgs(new PlotInfo(new IntPtr((void*)plotInfo), false), docName, nCopies, bPlotToFile, fileName);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_BeginDocument(plotReactorManager, arg);
    }

    internal static unsafe void dcf(CPlotReactor* a, GcPlPlotPageInfo* pageInfo, GcPlPlotInfo* plotInfo, [MarshalAs(UnmanagedType.U1)] bool bLastPage)
    {
        PlotInfo info = new PlotInfo(new IntPtr((void*)plotInfo), false);
        BeginPageEventArgs arg = new BeginPageEventArgs(new PlotPageInfo(new IntPtr((void*)pageInfo), false), info, bLastPage);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_BeginPage(plotReactorManager, arg);
    }

    internal static unsafe void dcg(CPlotReactor* a, GcPlPlotProgress.SheetCancelStatus status)
    {
        EndPageEventArgs arg = new EndPageEventArgs((SheetCancelStatus)status);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_EndPage(plotReactorManager, arg);
    }

    internal static unsafe void dch(CPlotReactor* a, GcPlPlotProgress.PlotCancelStatus status)
    {
        EndDocumentEventArgs arg = new EndDocumentEventArgs((PlotCancelStatus)status);
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_EndDocument(plotReactorManager, arg);
    }

    internal static unsafe void dci(CPlotReactor* a, GcPlPlotProgress.PlotCancelStatus status)
    {
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        EndPlotEventArgs arg = new EndPlotEventArgs((PlotCancelStatus)status);
        plotReactorManager.raise_EndPlot(plotReactorManager, arg);
    }

    internal static unsafe void dcj(CPlotReactor* a)
    {
        EventArgs arg = new EventArgs();
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_PlotCancelled(plotReactorManager, arg);
    }

    internal static unsafe void dck(CPlotReactor* a)
    {
        EventArgs arg = new EventArgs();
        PlotReactorManager plotReactorManager = new PlotReactorManager();
        plotReactorManager.raise_PageCancelled(plotReactorManager, arg);
    }

    internal static unsafe CPlotReactor* dcl(jn* a)
    {
        int result = *(int*)a;
        *(int*)a = 0;
        return (CPlotReactor*)result;
    }

    internal static unsafe int dco(jo* a) => ely((OdRefCounter*)((nint)a + 4));

    internal static unsafe void dcq(jo* a)
    {
        elw((OdRefCounter*)((nint)a + 4));
    }

    internal static unsafe jn* dcs(jn* a, CPlotReactor* pObject, OdRxObjMod __unnamed001)
    {
        *(int*)a = (int)pObject;
        return a;
    }

    internal static unsafe void dcu(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void* dcv(uint s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void dcy(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void* dcz(GcDMMEPlotProperties* a, uint A_0)
    {
        dgi(a);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)a, 12u);
        }
        return (void*)a;
    }

    internal static unsafe void dda(js* a)
    {
        dde((js.Buffer*)(*(int*)a - 16));
    }

    internal static unsafe int* ddc(js* a, int index)
    {
        ddh(a);
        return (int*)(index * 4 + *(int*)a);
    }

    internal static unsafe void ddd(js.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe js.Buffer* ddf(js* a) => (js.Buffer*)(*(int*)a - 16);

    internal static unsafe int* ddg(js* a) => (int*)(*(int*)a);

    internal static unsafe int* ddj(js.Buffer* a) => (int*)((nint)a + 16);

    internal static unsafe void ddm(js* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        js.Buffer* oldBuffer = (js.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        int* source;
        int remaining;
        int copyLength;
        js.Buffer* newBuffer = ddo(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (int*)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                *(int*)(offset + (nint)source) = *source;
                source = (int*)((nint)source + 4);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        dde(oldBuffer);
    }

    internal static unsafe void ddn(int* objects, int numObjects)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ddq() => false;

    internal static unsafe void ddn(int* pObject)
    {
    }

    internal static unsafe void ddr(int* pDestination, int* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                *(int*)(offset + (nint)pSource) = *pSource;
                pSource = (int*)((nint)pSource + 4);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void ddt(int* pObject, int* value)
    {
        *pObject = *value;
    }

    internal static unsafe void ddx(GcDMMEPlotProperty* pObject)
    {
        ddw(pObject);
    }

    internal static unsafe void ddy(GcDMMEPlotProperty* pDestination, int numObjects)
    {
        if (numObjects != 0)
        {
            GcDMMEPlotProperty* current = (GcDMMEPlotProperty*)(numObjects * 24 + (nint)pDestination);
            do
            {
                numObjects--;
                current = (GcDMMEPlotProperty*)((nint)current - 24);
                ddw(current);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe ju* dea(ju* a, int logLength)
    {
        ddz(a, logLength);
        return a;
    }

    internal static unsafe void deb(GcDMMEPlotProperty* pDestination, GcDMMEPlotProperty* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                dex((GcDMMEPlotProperty*)(offset + (nint)pSource), pSource);
                pSource = (GcDMMEPlotProperty*)((nint)pSource + 24);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void dec(GcDMMEPlotProperty* pDestination, GcDMMEPlotProperty* pSource, int numObjects)
    {
        if ((nuint)(nint)pDestination > (nuint)(nint)pSource)
        {
            uint byteCount = (uint)(numObjects * 24);
            if ((nuint)(nint)pDestination < (nuint)((int)byteCount + (nint)pSource))
            {
                if (numObjects != 0)
                {
                    GcDMMEPlotProperty* target = (GcDMMEPlotProperty*)((int)byteCount + (nint)pDestination);
                    int backOffset = (int)((nint)pSource - (nint)pDestination);
                    do
                    {
                        numObjects--;
                        target = (GcDMMEPlotProperty*)((nint)target - 24);
                        dex(target, (GcDMMEPlotProperty*)(backOffset + (nint)target));
                    }
                    while (numObjects != 0);
                }
                return;
            }
        }
        int remaining = numObjects;
        GcDMMEPlotProperty* source = pSource;
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                remaining--;
                dex((GcDMMEPlotProperty*)(offset + (nint)source), source);
                source = (GcDMMEPlotProperty*)((nint)source + 24);
            }
            while (remaining != 0);
        }
    }

    internal static unsafe GcDMMEPlotProperty* dee(ju* a) => (GcDMMEPlotProperty*)(*(int*)a);

    internal static unsafe GcDMMEPlotProperty* dej(ju* a) => dei(a);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool del() => false;

    internal static unsafe void deq(GcDMMEPlotProperty* a, char* name)
    {
        uint existing = (uint)(*(int*)a);
        if (existing != 0u)
        {
            eoi(existing);
            *(int*)a = 0;
        }
        if (name != null)
        {
            char* end = name;
            if (*(short*)name != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)name >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = eoj(byteCount);
            *(int*)a = (int)buffer;
            wcscpy_s((char*)buffer, length, name);
        }
        else
        {
            *(int*)a = 0;
        }
    }

    internal static unsafe void der(GcDMMEPlotProperty* a, char* value)
    {
        uint existing = (uint)(*(int*)((nint)a + 4));
        if (existing != 0u)
        {
            eoi(existing);
            *(int*)((nint)a + 4) = 0;
        }
        if (value != null)
        {
            char* end = value;
            if (*(short*)value != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)value >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = eoj(byteCount);
            *(int*)((nint)a + 4) = (int)buffer;
            wcscpy_s((char*)buffer, length, value);
        }
        else
        {
            *(int*)((nint)a + 4) = 0;
        }
    }

    internal static unsafe void des(GcDMMEPlotProperty* a, char* type)
    {
        uint existing = (uint)(*(int*)((nint)a + 8));
        if (existing != 0u)
        {
            eoi(existing);
            *(int*)((nint)a + 8) = 0;
        }
        if (type != null)
        {
            char* end = type;
            if (*(short*)type != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)type >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = eoj(byteCount);
            *(int*)((nint)a + 8) = (int)buffer;
            wcscpy_s((char*)buffer, length, type);
        }
        else
        {
            *(int*)((nint)a + 8) = 0;
        }
    }

    internal static unsafe void det(GcDMMEPlotProperty* a, char* units)
    {
        uint existing = (uint)(*(int*)((nint)a + 12));
        if (existing != 0u)
        {
            eoi(existing);
            *(int*)((nint)a + 12) = 0;
        }
        if (units != null)
        {
            char* end = units;
            if (*(short*)units != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)units >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = eoj(byteCount);
            *(int*)((nint)a + 12) = (int)buffer;
            wcscpy_s((char*)buffer, length, units);
        }
        else
        {
            *(int*)((nint)a + 12) = 0;
        }
    }

    internal static unsafe void deu(GcDMMEPlotProperty* a, char* category)
    {
        uint existing = (uint)(*(int*)((nint)a + 16));
        if (existing != 0u)
        {
            eoi(existing);
            *(int*)((nint)a + 16) = 0;
        }
        if (category != null)
        {
            char* end = category;
            if (*(short*)category != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            uint length = (uint)(int)(((nint)end - (nint)category >> 1) + 1);
            uint byteCount = ((length <= 2147483647u) ? (length << 1) : uint.MaxValue);
            void* buffer = eoj(byteCount);
            *(int*)((nint)a + 16) = (int)buffer;
            wcscpy_s((char*)buffer, length, category);
        }
        else
        {
            *(int*)((nint)a + 16) = 0;
        }
    }

    internal static unsafe void dev(jw.Buffer* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe void ddx(GcDMMEPlotProperty* pObject, GcDMMEPlotProperty* value)
    {
        ddw(pObject, value);
    }

    internal static unsafe void ddy(GcDMMEPlotProperty* pDestination, GcDMMEPlotProperty* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                ddw((GcDMMEPlotProperty*)(offset + (nint)pSource), pSource);
                pSource = (GcDMMEPlotProperty*)((nint)pSource + 24);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe void dey(ju* a, int len, [MarshalAs(UnmanagedType.U1)] bool may_use_realloc, [MarshalAs(UnmanagedType.U1)] bool force_size)
    {
        int physicalLength;
        ju.Buffer* oldBuffer = (ju.Buffer*)(*(int*)a - 16);
        int growBy = *(int*)((nint)oldBuffer + 4);
        physicalLength = len;
        if (!force_size)
        {
            if (growBy > 0)
            {
                if (len > *(int*)((nint)oldBuffer + 8) && len > growBy)
                {
                    physicalLength = len << 1;
                }
                else
                {
                    physicalLength = growBy + len;
                }
                physicalLength = (physicalLength - 1) / growBy * growBy;
            }
            else
            {
                physicalLength = *(int*)((nint)oldBuffer + 12);
                physicalLength = physicalLength * growBy / -100 + physicalLength;
                int candidate;
                if (physicalLength >= len)
                {
                    candidate = physicalLength;
                }
                else
                {
                    candidate = len;
                }
                physicalLength = candidate;
            }
        }
        GcDMMEPlotProperty* source;
        int remaining;
        int copyLength;
        ju.Buffer* newBuffer = deo(physicalLength, growBy);
        int oldLength = *(int*)((nint)oldBuffer + 12);
        int count;
        if (oldLength >= len)
        {
            count = len;
        }
        else
        {
            count = oldLength;
        }
        copyLength = count;
        remaining = copyLength;
        source = (GcDMMEPlotProperty*)((nint)oldBuffer + 16);
        if (copyLength != 0)
        {
            int offset = (int)((nint)newBuffer - ((nint)oldBuffer + 16) + 16);
            do
            {
                remaining--;
                ddw((GcDMMEPlotProperty*)(offset + (nint)source), source);
                source = (GcDMMEPlotProperty*)((nint)source + 24);
            }
            while (remaining != 0);
        }
        *(int*)((nint)newBuffer + 12) = copyLength;
        *(int*)a = (int)((nint)newBuffer + 16);
        dgz(oldBuffer);
    }

    internal static unsafe GcDMMEPlotProperty* dfc(ju* a) => fbh(a);

    internal static unsafe ju* dfd(ju* a)
    {
        GcDMMEPlotProperty* pDestination = dei(a);
        deh(a, fbh(a), pDestination);
        return a;
    }

    internal static unsafe jx* dfk(jx* a, int logLength)
    {
        dfj(a, logLength);
        return a;
    }

    internal static unsafe void dfl(GcDMMWideString* pDestination, GcDMMWideString* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            GcDMMWideString* sourceLength = (GcDMMWideString*)((nint)pSource + 8);
            GcDMMWideString* target = pDestination;
            do
            {
                numObjects--;
                dhh(target);
                *(int*)((nint)target + 8) = *(int*)sourceLength;
                dga(target, (char*)(*(int*)((nint)sourceLength - 4)), (uint)(*(int*)sourceLength));
                sourceLength = (GcDMMWideString*)((nint)sourceLength + 12);
                target = (GcDMMWideString*)((nint)target + 12);
            }
            while (numObjects != 0);
        }
    }

    internal static unsafe GcDMMWideString* dfm(GcDMMWideString* a, GcDMMWideString* ws)
    {
        dhh(a);
        *(int*)((nint)a + 8) = *(int*)((nint)ws + 8);
        dga(a, (char*)(*(int*)((nint)ws + 4)), (uint)(*(int*)((nint)ws + 8)));
        return a;
    }

    internal static unsafe void dfn(GcDMMWideString* pDestination, GcDMMWideString* pSource, int numObjects)
    {
        if ((nuint)(nint)pDestination > (nuint)(nint)pSource)
        {
            uint byteCount = (uint)(numObjects * 12);
            GcDMMWideString* sourceEnd = (GcDMMWideString*)((nint)pSource + (int)byteCount);
            if ((nuint)(nint)pDestination < (nuint)(nint)sourceEnd)
            {
                if (numObjects != 0)
                {
                    GcDMMWideString* sourceLength = (GcDMMWideString*)((nint)sourceEnd + 8);
                    GcDMMWideString* target = (GcDMMWideString*)((int)byteCount + (nint)pDestination);
                    int offset = (int)((nint)pDestination - (nint)pSource);
                    do
                    {
                        numObjects--;
                        sourceLength = (GcDMMWideString*)((nint)sourceLength - 12);
                        target = (GcDMMWideString*)((nint)target - 12);
                        dhh(target);
                        *(int*)(offset + (nint)sourceLength) = *(int*)sourceLength;
                        dga(target, (char*)(*(int*)((nint)sourceLength - 4)), (uint)(*(int*)sourceLength));
                    }
                    while (numObjects != 0);
                }
                return;
            }
        }
        dfl(pDestination, pSource, numObjects);
    }

    internal static unsafe GcDMMWideString* dfp(jx* a) => (GcDMMWideString*)(*(int*)a);

    internal static unsafe GcDMMWideString* dfu(jx* a) => dft(a);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dfw() => false;

    internal static unsafe void dga(GcDMMWideString* a, uint iLen)
    {
        *(int*)((nint)a + 8) = (int)iLen;
        uint cb = ((iLen + 1u <= 2147483647u) ? (iLen + 1u << 1) : uint.MaxValue);
        *(int*)((nint)a + 4) = (int)eoj(cb);
    }

    internal static unsafe void dgb(GcDMMWideString* a, int iStartOffset, char* pwsz, uint iChars)
    {
        memmove((void*)(iStartOffset * 2 + *(int*)((nint)a + 4)), (void*)pwsz, iChars << 1);
    }

    internal static unsafe void dga(GcDMMWideString* a, char* pwsz, uint iLen)
    {
        if (iLen <= 0)
        {
            return;
        }
        *(int*)((nint)a + 8) = (int)iLen;
        uint cb = ((iLen + 1u <= 2147483647u) ? (iLen + 1u << 1) : uint.MaxValue);
        void* buffer = eoj(cb);
        *(int*)((nint)a + 4) = (int)buffer;
        memmove(buffer, (void*)pwsz, iLen * 2u + 2u);
    }

    internal static unsafe void dfh(GcDMMWideString* pObject, GcDMMWideString* value)
    {
        dfg(pObject, value);
    }

    internal static unsafe void dfi(GcDMMWideString* pDestination, GcDMMWideString* pSource, int numObjects)
    {
        if (numObjects != 0)
        {
            int offset = (int)((nint)pDestination - (nint)pSource);
            do
            {
                numObjects--;
                dfg((GcDMMWideString*)(offset + (nint)pSource), pSource);
                pSource = (GcDMMWideString*)((nint)pSource + 12);
            }
            while (numObjects != 0);
        }
    }
}
