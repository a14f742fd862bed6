internal partial class Module1 {
    internal static unsafe void cev(NordaRia.ApplicationServices.DocumentCollectionReactor* a, GcApDocument* __unnamed000, char* pGlobalCmdName) {
        NordaRia.ApplicationServices.DocumentLockModeChangeVetoedEventArgs b = new NordaRia.ApplicationServices.DocumentLockModeChangeVetoedEventArgs(new string(pGlobalCmdName), NordaRia.ApplicationServices.Document.Create(__unnamed000));
        cey((gt*)((nint)a + 16)).FireDocumentLockModeChangeVetoed(b);
    }

    internal static unsafe void cew(NordaRia.ApplicationServices.DocumentCollectionReactor* a, GcApDocument* __unnamed000, GcAp.DocLockMode myCurrentMode, GcAp.DocLockMode myNewMode, GcAp.DocLockMode currentMode, char* pGlobalCmdName) {
        NordaRia.ApplicationServices.DocumentLockModeWillChangeEventArgs b = new NordaRia.ApplicationServices.DocumentLockModeWillChangeEventArgs((NordaRia.ApplicationServices.DocumentLockMode)myCurrentMode, (NordaRia.ApplicationServices.DocumentLockMode)myNewMode, (NordaRia.ApplicationServices.DocumentLockMode)currentMode, NordaRia.ApplicationServices.Document.Create(__unnamed000), new string(pGlobalCmdName));
        cey((gt*)((nint)a + 16)).FireDocumentLockModeWillChange(b);
    }

    internal static unsafe void cex(NordaRia.ApplicationServices.DocumentCollectionReactor* a, GcApDocument* __unnamed000, GcAp.DocLockMode myPreviousMode, GcAp.DocLockMode myCurrentMode, GcAp.DocLockMode currentMode, char* pGlobalCmdName) {
        NordaRia.ApplicationServices.DocumentLockModeChangedEventArgs b = new NordaRia.ApplicationServices.DocumentLockModeChangedEventArgs((NordaRia.ApplicationServices.DocumentLockMode)myCurrentMode, (NordaRia.ApplicationServices.DocumentLockMode)myPreviousMode, (NordaRia.ApplicationServices.DocumentLockMode)currentMode, NordaRia.ApplicationServices.Document.Create(__unnamed000), new string(pGlobalCmdName));
        cey((gt*)((nint)a + 16)).FireDocumentLockModeChanged(b);
        if (b.IsVetoed) {
            eop((GcApDocManagerReactor*)a);
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.ApplicationServices.DocumentCollection cey(gt* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        return (NordaRia.ApplicationServices.DocumentCollection)c.Target;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cez(NordaRia.ApplicationServices.CDocumentReactor* a) {
        return (NordaRia.Runtime.DisposableWrapper)ccx((fz*)((nint)a + 8)) == (NordaRia.Runtime.DisposableWrapper)NordaRia.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
    }

    internal static unsafe void cfa(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr, fr* al) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireUnknownCommand(new NordaRia.ApplicationServices.UnknownCommandEventArgs(new string(cmdStr)));
        }
    }

    internal static unsafe void cfb(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireCommandWillStart(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    internal static unsafe void cfc(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireCommandEnded(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    internal static unsafe void cfd(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireCommandCancelled(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    internal static unsafe void cfe(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireCommandFailed(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    internal static unsafe void cff(NordaRia.ApplicationServices.CDocumentReactor* a, char* firstLine) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireLispWillStart(new NordaRia.ApplicationServices.LispWillStartEventArgs(new string(firstLine)));
        }
    }

    internal static unsafe void cfg(NordaRia.ApplicationServices.CDocumentReactor* a, char* newlayoutSwitched) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireLayoutSwitched(new NordaRia.ApplicationServices.LayoutSwitchedEventArgs(new string(newlayoutSwitched)));
        }
    }

    internal static unsafe void cfh(NordaRia.ApplicationServices.CDocumentReactor* a, char* newlayoutSwitched, char* oldlayoutSwitched) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireLayoutSwitching(new NordaRia.ApplicationServices.LayoutSwitchingEventArgs(new string(newlayoutSwitched), new string(oldlayoutSwitched)));
        }
    }

    internal static unsafe void cfi(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireLispEnded(new System.EventArgs());
        }
    }

    internal static unsafe void cfj(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireLispCancelled(new System.EventArgs());
        }
    }

    internal static unsafe void cfk(NordaRia.ApplicationServices.CDocumentReactor* a, OdDbDatabase* pDwg) {
        if (cez(a)) {
            NordaRia.ApplicationServices.DocumentBeginCloseEventArgs b = new NordaRia.ApplicationServices.DocumentBeginCloseEventArgs();
            cfs((fz*)((nint)a + 8)).FireBeginDocumentClose(b);
            if (b.IsVetoed) {
                eor((OdEditorImpl*)odedEditor(), true);
            }
        }
    }

    internal static unsafe void cfl(NordaRia.ApplicationServices.CDocumentReactor* a, char* A_0) {
        if (cez(a)) {
            NordaRia.ApplicationServices.DrawingOpenEventArgs b = new NordaRia.ApplicationServices.DrawingOpenEventArgs(NordaRia.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database, new string(A_0));
            cfs((fz*)((nint)a + 8)).FireBeginDwgOpen(b);
        }
    }

    internal static unsafe void cfm(NordaRia.ApplicationServices.CDocumentReactor* a, char* filename, OdDbDatabase* pDb) {
        NordaRia.DatabaseServices.Database c = null;
        if (pDb != null) {
            c = (NordaRia.DatabaseServices.Database)(object)NordaRia.Runtime.RXObject.Create((System.IntPtr)(void*)pDb, false);
        }
        NordaRia.ApplicationServices.DrawingOpenEventArgs b = new NordaRia.ApplicationServices.DrawingOpenEventArgs(c, new string(filename));
        cfs((fz*)((nint)a + 8)).FireEndDwgOpen(b);
    }

    internal static unsafe void cfn(NordaRia.ApplicationServices.CDocumentReactor* a, OdDbDatabase* pDwg) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireCloseAborted(new System.EventArgs());
        }
    }

    internal static unsafe void cfo(NordaRia.ApplicationServices.CDocumentReactor* a, OdDbDatabase* pDwg) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireCloseWillStart(new System.EventArgs());
        }
    }

    internal static unsafe void cfp(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireImpliedSelectionChanged(new System.EventArgs());
        }
    }

    internal static unsafe void cfq(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (cez(a)) {
            cfs((fz*)((nint)a + 8)).FireViewChanged(new System.EventArgs());
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.ApplicationServices.Document cfs(fz* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        return (NordaRia.ApplicationServices.Document)c.Target;
    }

    internal static unsafe void cft(hb.Buffer* a) {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe hb.Buffer* cfu(hb* a) {
        return (hb.Buffer*)(*(int*)a - 16);
    }

    internal static unsafe OdRxEventReactor** cfv(hb* a) {
        return (OdRxEventReactor**)(*(int*)a);
    }

    internal static unsafe void cga(NordaRia.Windows.ContextMenuExtImpl* a) {
        NordaRia.Windows.ContextMenuExtImpl* b = (NordaRia.Windows.ContextMenuExtImpl*)((nint)a + 4);
        if (cgs((bi*)b) != null) {
            cgr((bi*)b).FirePopup(new System.EventArgs());
        }
    }

    internal static unsafe void cge(OdEdUIContext* a) {
        eoh((OdRxObject*)a);
    }

    internal static unsafe void cgg(std.az* a) {
        cgq((bh*)((nint)a + 4));
    }

    internal static object cgi(System.Type type) {
        System.Reflection.MethodInfo a = type.GetMethod("Create", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        if (a != (System.Reflection.MethodInfo)null && a.ReturnType == type) {
            return a.Invoke((object)null, (object[])null);
        }
        return System.Activator.CreateInstance(type);
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cgj(std.av* a, std.av* _Right) {
        return (byte)((byte)(*(int*)a == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    internal static unsafe std.bf* cgk(std.be* a) {
        return (std.bf*)(*(int*)a + 16);
    }

    internal static unsafe std.be* cgm(std.bg* a, std.be* b) {
        *(int*)b = *(int*)a;
        return b;
    }

    internal static unsafe std.ay* cgo(std.ay* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)cib((std.br*)a);
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Windows.MenuItem cgp(bh* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        return (NordaRia.Windows.MenuItem)c.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void cgq(bh* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        c.Free();
        *(int*)a = 0;
    }

    internal static unsafe bh* bzo(bh* a, NordaRia.Windows.MenuItem t) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)a = (int)b.ToPointer();
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Windows.ContextMenuExtension cgr(bi* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        return (NordaRia.Windows.ContextMenuExtension)c.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Windows.ContextMenuExtension cgs(bi* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        return (NordaRia.Windows.ContextMenuExtension)c.Target;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical]
    internal static unsafe void cgt(bi* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        c.Free();
        *(int*)a = 0;
    }

    internal static unsafe bi* bxq(bi* a, NordaRia.Windows.ContextMenuExtension t) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)a = (int)b.ToPointer();
        return a;
    }

    internal static unsafe OdEdCommandStack* cgu(hl* a) {
        return (OdEdCommandStack*)(*(int*)a);
    }

    internal static unsafe std.bf* cgv(std.bf* _Val) {
        return _Val;
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cgw(std.av* a, std.av* _Right) {
        return (byte)(*(int*)a == *(int*)_Right ? 1 : 0) != 0;
    }

    internal static unsafe std.bf* cgx(std.be* a) {
        return (std.bf*)(*(int*)a + 16);
    }

    internal static unsafe std.be* cgy(std.be* a, std.bp* _Pnode, std.bq* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe std.bq* cgz(std.br* a) {
        return (std.bq*)a;
    }

    internal static unsafe std.bs* cha(std.br* a) {
        return (std.bs*)a;
    }

    internal static unsafe void chb(std.br* a) {
        cip((std.bw*)a, (std.bp*)(*(int*)a));
    }

    internal static unsafe uint* chc(std.bg* a, std.bp* _Pnode) {
        return (uint*)((nint)_Pnode + 16);
    }

    internal static unsafe std.be* che(std.bg* a, std.be* b, uint* _Keyval) {
        *(int*)b = (int)cio(a, _Keyval);
        return b;
    }

    internal static unsafe std.bg* chf(std.bg* a, std.bs* _Parg) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)cib((std.br*)a);
        return a;
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool chg(std.bs* a, uint* _Left, uint* _Right) {
        return (byte)((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? 1 : 0) != 0;
    }

    internal static unsafe std.bu* chh(std.bt* a) {
        return (std.bu*)a;
    }

    internal static unsafe std.bs* chi(std.bt* a) {
        return (std.bs*)a;
    }

    internal static unsafe std.bq* chj(std.bu* a) {
        return (std.bq*)a;
    }

    internal static unsafe std.bf* chk(std.av* a) {
        return (std.bf*)(*(int*)a + 16);
    }

    internal static unsafe std.av* chl(std.av* a, std.bp* _Pnode, std.bq* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe void chm(std.br* a, std.bp* _Pnode) {
        cip((std.bw*)a, _Pnode);
    }

    internal static unsafe std.br* chn(std.br* a, std.bs* _Parg) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)cib(a);
        return a;
    }

    internal static unsafe uint* cho(std.bg* a, std.bf* _Val) {
        return (uint*)_Val;
    }

    internal static unsafe std.bv* chr(std.bv* a, std.bp* _Pnode, std.bq* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe std.bp** cht(std.bq* a) {
        return (std.bp**)(*(int*)a);
    }

    internal static unsafe std.bw* chu(std.br* a) {
        return (std.bw*)a;
    }

    internal static unsafe void chv(std.br* a) {
        *(int*)a = (int)cib(a);
    }

    internal static unsafe std.bw* chx(std.bu* a) {
        return (std.bw*)a;
    }

    internal static unsafe std.av* chs(std.av* a) {
        cid((std.bv*)a);
        return a;
    }

    internal static unsafe std.bp** chz(std.bq* a) {
        return (std.bp**)(*(int*)a + 8);
    }

    internal static unsafe std.bp** cia(std.bq* a) {
        return (std.bp**)(*(int*)a + 4);
    }

    internal static unsafe void cic(std.bg* a, std.bp* _Rootnode) {
        std.bp* b = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0) {
            do {
                cic(a, (std.bp*)(*(int*)((nint)b + 8)));
                b = (std.bp*)(*(int*)b);
                std.bf* c = (std.bf*)((nint)_Rootnode + 16);
                cgq((bh*)((nint)c + 4));
                cip((std.bw*)a, _Rootnode);
                _Rootnode = b;
            } while (*(sbyte*)((nint)b + 13) == 0);
        }
    }

    internal static unsafe std.bp* cii(std.bw* a, uint _Count) {
        uint b = _Count * 24u;
        if (178956970u < _Count) {
            b = uint.MaxValue;
        }
        void* c;
        if (b >= 4096u) {
            c = cjn(b);
        } else if (b != 0u) {
            c = @new(b);
        } else {
            c = null;
        }
        return (std.bp*)c;
    }

    internal static unsafe std.bx* cil(std.ay* a, std.bx* b, std.az* _Val) {
        std.bp* c = cjq((std.br*)a, _Val);
        cjr((std.bg*)a, b, false, (std.bf*)((nint)c + 16), c);
        return b;
    }

    internal static unsafe std.bq* cim(std.bq* _Val) {
        return _Val;
    }

    internal static unsafe std.bf* cin(std.bf* _Val) {
        return _Val;
    }

    internal static unsafe std.bp* cio(std.bg* a, uint* _Keyval) {
        std.bp* b;
        std.bp* c = (std.bp*)(*(int*)a);
        b = (std.bp*)(*(int*)((nint)c + 4));
        if (*(sbyte*)((nint)b + 13) == 0) {
            uint d = (uint)(*(int*)_Keyval);
            do {
                if ((byte)((uint)(*(int*)((nint)b + 16)) < d ? 1 : 0) != 0) {
                    b = (std.bp*)(*(int*)((nint)b + 8));
                } else {
                    c = b;
                    b = (std.bp*)(*(int*)b);
                }
            } while (*(sbyte*)((nint)b + 13) == 0);
        }
        return c;
    }

    internal static unsafe void cip(std.bw* _Al, std.bp* _Ptr) {
        delete((void*)_Ptr, 24u);
    }

    internal static unsafe std.bt* ciq(std.bt* a, std._One_then_variadic_args_t __unnamed000, std.bs* _Val1, std._Zero_then_variadic_args_t* b) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static unsafe uint* cir(std.bf* _Val) {
        return (uint*)_Val;
    }

    internal static unsafe void cis(std.bw* __unnamed000, std.bf* _Ptr) {
        cgq((bh*)((nint)_Ptr + 4));
    }

    internal static unsafe void cit(sbyte* _Left, sbyte* _Right) {
        sbyte a = *_Left;
        *_Left = *_Right;
        *_Right = a;
    }

    internal static unsafe std.bp** ciu(std.bp** _Val) {
        return _Val;
    }

    internal static unsafe void civ(std.bw* __unnamed000, std.bp** _Ptr, std.bp** a) {
        *(int*)_Ptr = *(int*)a;
    }

    internal static uint ciw(uint _Count) {
        uint a = _Count * 24u;
        uint b;
        if (178956970u >= _Count) {
            b = a;
        } else {
            b = uint.MaxValue;
        }
        a = b;
        return a;
    }

    internal static unsafe void* cix(uint _Bytes) {
        if (_Bytes >= 4096u) {
            return cjn(_Bytes);
        }
        if (_Bytes != 0u) {
            return @new(_Bytes);
        }
        return null;
    }

    internal static unsafe void* ciy(std.bf* a, uint A_0) {
        cgq((bh*)((nint)a + 4));
        if ((A_0 & 1u) != 0u) {
            delete((void*)a, 8u);
        }
        return (void*)a;
    }

    internal static unsafe void ciz(std.bf* a) {
        cgq((bh*)((nint)a + 4));
    }

    internal static unsafe std.bq* fau(std.br* a) {
        return (std.bq*)a;
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cjb(std.bg* a, uint* _Left, uint* _Right) {
        return (byte)((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? 1 : 0) != 0;
    }

    internal static unsafe std.bu* faw(std.bt* a) {
        return (std.bu*)a;
    }

    internal static unsafe std.bq* fay(std.bu* a) {
        return (std.bq*)a;
    }

    internal static unsafe std.bs* fav(std.br* a) {
        return (std.bs*)a;
    }

    internal static unsafe std.bs* fax(std.bt* a) {
        return (std.bs*)a;
    }

    internal static unsafe uint* cjc(uint* _Arg) {
        return _Arg;
    }

    internal static unsafe bh* cjd(bh* _Arg) {
        return _Arg;
    }

    internal static unsafe std.az* cje(std.az* a, uint* _Val1, bh* _Val2) {
        *(int*)a = *(int*)_Val1;
        bzo((bh*)((nint)a + 4), _Val2);
        return a;
    }

    internal static unsafe std.az* cjf(std.az* _Arg) {
        return _Arg;
    }

    internal static unsafe std.bx* cjg(std.bg* a, std.bx* b, std.az* c) {
        std.bp* d = cjq((std.br*)a, c);
        cjr(a, b, false, (std.bf*)((nint)d + 16), d);
        return b;
    }

    internal static unsafe void cjh(std.bw* __unnamed000, std.bp** _Ptr) {
    }

    internal static unsafe std.bs* cji(std.bs* _Arg) {
        return _Arg;
    }

    internal static unsafe std._Zero_then_variadic_args_t* cjj(std._Zero_then_variadic_args_t* _Arg) {
        return _Arg;
    }

    internal static unsafe std.bu* cjk(std.bu* a, std._Zero_then_variadic_args_t A_0) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static unsafe sbyte* cjl(sbyte* _Arg) {
        return _Arg;
    }

    internal static unsafe std.bp** cjm(std.bp** _Arg) {
        return _Arg;
    }

    internal static unsafe void* cjn(uint _Bytes) {
        uint a = _Bytes + 35u;
        uint d;
        if (a > _Bytes) {
            d = a;
        } else {
            d = uint.MaxValue;
        }
        a = d;
        uint b = (uint)@new(a);
        if (b != 0u) {
            void* c = (void*)(b + 35u & 4294967264u);
            *(int*)((nint)c - 4) = (int)b;
            return c;
        }
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    internal static unsafe std.bq* cjo(std.bq* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static unsafe std.bw* cjp(std.bw* a) {
        return a;
    }

    internal static unsafe std.be* cjs(std.be* a) {
        cjx((std.bv*)a);
        return a;
    }

    internal static unsafe void cjt(std.br* a, std.bp* _Pnode) {
        cip((std.bw*)a, _Pnode);
    }

    internal static unsafe void cjv(std.bg* a, std.bp* _Newnode) {
        std.bf* b = (std.bf*)((nint)_Newnode + 16);
        cgq((bh*)((nint)b + 4));
        cip((std.bw*)a, _Newnode);
    }

    internal static unsafe std.av* cjw(std.av* a) {
        cjx((std.bv*)a);
        return a;
    }

    internal static unsafe void cjy(std.bw* __unnamed000, std.bf* _Ptr, std.az* a) {
        *(int*)_Ptr = *(int*)a;
        bzo((bh*)((nint)_Ptr + 4), (bh*)((nint)a + 4));
    }

    internal static unsafe std.bf* cjz(std.bf* _Arg) {
        return _Arg;
    }

    internal static unsafe uint ckd(std.bg* a) {
        return 178956970u;
    }

    internal static unsafe uint cke(std.bw* A_0) {
        return 178956970u;
    }

    internal static unsafe std.bw* faz(std.br* a) {
        return (std.bw*)a;
    }

    internal static unsafe std.bw* fba(std.bu* a) {
        return (std.bw*)a;
    }

    internal static unsafe std.bf* ckf(std.bf* a, std.az* _Right) {
        *(int*)a = *(int*)_Right;
        bzo((bh*)((nint)a + 4), (bh*)((nint)_Right + 4));
        return a;
    }

    internal static unsafe std.bp* ckg(std.bg* a, std.bp* _Node, std.bf* __unnamed001) {
        return _Node;
    }

    internal static unsafe std.be* ckh(std.be* _Arg) {
        return _Arg;
    }

    internal static unsafe bool* cki(bool* _Arg) {
        return _Arg;
    }

    internal static unsafe std.be* ckj(std.be* _Arg) {
        return _Arg;
    }

    internal static unsafe uint* ckk(uint* _Arg) {
        return _Arg;
    }

    internal static unsafe bh* ckl(bh* _Arg) {
        return _Arg;
    }

    internal static unsafe void* ckm(uint _Bytes) {
        return @new(_Bytes);
    }

    internal static unsafe void ckp(std._Iterator_base0* a, void* A_0) {
    }

    internal static unsafe void* ckq(uint s) {
        return odrxAlloc(s);
    }

    internal static unsafe OdDbObjectId* ckv(ax* a, int index) {
        cky(a);
        return (OdDbObjectId*)(index * 4 + *(int*)a);
    }

    internal static unsafe void ckz(ax.reallocator* a) {
        if (*(byte*)((nint)a + 4) == 0) {
            clu(*(int*)a);
        }
    }

    internal static unsafe void clg(OdDbObjectId* pObject) {
        *(int*)pObject = 0;
    }

    internal static unsafe void clh(OdDbObjectId* pDestination, OdDbObjectId* pSource, int numObjects) {
        OdDbObjectId* a;
        OdDbObjectId* b;
        int c;
        uint d;
        int e;
        if ((nuint)(nint)pDestination > (nuint)(nint)pSource) {
            d = (uint)(numObjects * 4);
            if ((nuint)(nint)pDestination < (nuint)((int)d + (nint)pSource)) {
                if (numObjects == 0) {
                    return;
                }
                b = (OdDbObjectId*)((int)d + (nint)pDestination);
                int h = (int)((nint)pSource - (nint)pDestination);
                do {
                    numObjects = numObjects - 1;
                    b = (OdDbObjectId*)((nint)b - 4);
                    *(int*)b = *(int*)(h + (nint)b);
                } while (numObjects != 0);
                return;
            }
        }
        c = numObjects;
        a = pSource;
        if (numObjects != 0) {
            e = (int)((nint)pDestination - (nint)pSource);
            do {
                c = c - 1;
                *(int*)(e + (nint)a) = *(int*)a;
                a = (OdDbObjectId*)((nint)a + 4);
            } while (c != 0);
        }
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool clk() {
        return false;
    }

    internal static unsafe void clm(OdDbObjectId* pDestination, OdDbObjectId* pSource, int numObjects) {
        int a;
        if (numObjects != 0) {
            a = (int)((nint)pDestination - (nint)pSource);
            do {
                numObjects = numObjects - 1;
                *(int*)(a + (nint)pSource) = *(int*)pSource;
                pSource = (OdDbObjectId*)((nint)pSource + 4);
            } while (numObjects != 0);
        }
    }

    internal static unsafe OdDbObjectId* cln(OdDbObjectId* a, OdDbObjectId* objectId) {
        *(int*)a = *(int*)objectId;
        return a;
    }

    internal static unsafe void clp(ax.Buffer* a) {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe OdDbObjectId* clq(OdDbObjectId* a) {
        *(int*)a = 0;
        return a;
    }

    internal static unsafe void cls(OdDbObjectId* pObject) {
    }

    internal static unsafe void cls(OdDbObjectId* objects, int numObjects) {
    }

    internal static unsafe OdDbObjectId* clt(ax.Buffer* a) {
        return (OdDbObjectId*)((nint)a + 16);
    }

    internal static unsafe ax.Buffer* clv(ax* a) {
        return (ax.Buffer*)(*(int*)a - 16);
    }

    internal static unsafe void clw(ax* a) {
        clu(*(int*)a - 16);
    }

    internal static unsafe fs* cmc(fs* a, fs* r) {
        nint b;
        NordaRia.ApplicationServices.UserConfigurationManager c = cmg(r);
        b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Target = (object)c;
        return a;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void cme(fs* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        c.Free();
        *(int*)a = 0;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe fs* cmf(fs* a, fs* r) {
        nint b = new System.IntPtr(*(int*)r);
        System.IntPtr c;
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        c = (nint)System.Runtime.InteropServices.GCHandle.Alloc(d.Target);
        *(int*)a = (int)c.ToPointer();
        return a;
    }

    internal static unsafe fs* cmf(fs* a, NordaRia.ApplicationServices.UserConfigurationManager t) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)a = (int)b.ToPointer();
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.ApplicationServices.UserConfigurationManager cmg(fs* a) {
        nint b = new System.IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        return (NordaRia.ApplicationServices.UserConfigurationManager)c.Target;
    }

    internal static unsafe void odutDelString(char** pString) {
        odutDelBuffer((void**)pString);
    }

}
