internal partial class Module1 {
    /// <summary>
    /// Runs when a document lock-mode change is vetoed. It builds the event args from the native
    /// command name and a managed wrapper of the document. The managed DocumentCollection is found
    /// through the GCHandle slot 16 bytes into the reactor, and the event is raised on it.
    /// pGlobalCmdName must point to a NUL-terminated UTF-16 string, because new string(char*) reads
    /// until the first zero char.
    /// </summary>
    internal static unsafe void OnDocumentLockModeChangeVetoed(NordaRia.ApplicationServices.DocumentCollectionReactor* a, GcApDocument* document, char* pGlobalCmdName) {
        NordaRia.ApplicationServices.DocumentLockModeChangeVetoedEventArgs b = new NordaRia.ApplicationServices.DocumentLockModeChangeVetoedEventArgs(new string(pGlobalCmdName), NordaRia.ApplicationServices.Document.Create(document));
        DocumentCollectionHandleTarget((DocumentCollectionRoot*)((nint)a + 16)).FireDocumentLockModeChangeVetoed(b);
    }

    /// <summary>
    /// The native GcAp.DocLockMode values are cast straight to the managed DocumentLockMode enum,
    /// so the two enums must keep the same numeric values. Unlike the vetoed callback, the command
    /// name comes last in these args.
    /// </summary>
    internal static unsafe void OnDocumentLockModeWillChange(NordaRia.ApplicationServices.DocumentCollectionReactor* a, GcApDocument* document, GcAp.DocLockMode myCurrentMode, GcAp.DocLockMode myNewMode, GcAp.DocLockMode currentMode, char* pGlobalCmdName) {
        NordaRia.ApplicationServices.DocumentLockModeWillChangeEventArgs b = new NordaRia.ApplicationServices.DocumentLockModeWillChangeEventArgs((NordaRia.ApplicationServices.DocumentLockMode)myCurrentMode, (NordaRia.ApplicationServices.DocumentLockMode)myNewMode, (NordaRia.ApplicationServices.DocumentLockMode)currentMode, NordaRia.ApplicationServices.Document.Create(document), new string(pGlobalCmdName));
        DocumentCollectionHandleTarget((DocumentCollectionRoot*)((nint)a + 16)).FireDocumentLockModeWillChange(b);
    }

    /// <summary>
    /// Raises DocumentLockModeChanged on the collection and then checks whether any handler vetoed
    /// it. The veto check can only happen after the event has been fired, so the two steps must
    /// stay in this order.
    /// </summary>
    internal static unsafe void OnDocumentLockModeChanged(NordaRia.ApplicationServices.DocumentCollectionReactor* a, GcApDocument* document, GcAp.DocLockMode myPreviousMode, GcAp.DocLockMode myCurrentMode, GcAp.DocLockMode currentMode, char* pGlobalCmdName) {
        NordaRia.ApplicationServices.DocumentLockModeChangedEventArgs b = new NordaRia.ApplicationServices.DocumentLockModeChangedEventArgs((NordaRia.ApplicationServices.DocumentLockMode)myCurrentMode, (NordaRia.ApplicationServices.DocumentLockMode)myPreviousMode, (NordaRia.ApplicationServices.DocumentLockMode)currentMode, NordaRia.ApplicationServices.Document.Create(document), new string(pGlobalCmdName));
        DocumentCollectionHandleTarget((DocumentCollectionRoot*)((nint)a + 16)).FireDocumentLockModeChanged(b);
        if (b.IsVetoed) {
            // The reactor pointer is reinterpreted in place as a GcApDocManagerReactor, so the
            // veto goes to the same native object that delivered the callback.
            DocManagerReactorVeto((GcApDocManagerReactor*)a);
        }
    }

    /// <summary>
    /// Turns the 32-bit value stored at the slot into a GCHandle and returns its target cast to
    /// DocumentCollection. This assumes a 32-bit pointer layout. A slot that has been zeroed makes
    /// GCHandle.FromIntPtr throw.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.ApplicationServices.DocumentCollection DocumentCollectionHandleTarget(DocumentCollectionRoot* a) {
        return (NordaRia.ApplicationServices.DocumentCollection)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// Compares the document wrapper stored 8 bytes into the reactor with
    /// Application.DocumentManager.MdiActiveDocument, using DisposableWrapper's equality operator.
    /// Every guarded document callback below uses this test, so events reported for a document that
    /// is not the active MDI document are dropped without being raised.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsReactorDocumentActive(NordaRia.ApplicationServices.CDocumentReactor* a) {
        return DocumentRootGetWrapper((DocumentRoot*)((nint)a + 8)) == (NordaRia.Runtime.DisposableWrapper)NordaRia.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
    }

    /// <summary>
    /// Forwards an unknown-command notification to the reactor's Document, but only while that
    /// document is active. The command text is copied into a managed string before the event fires.
    /// </summary>
    internal static unsafe void OnUnknownCommand(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr, OdDbVoidPtrArray* al) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireUnknownCommand(new NordaRia.ApplicationServices.UnknownCommandEventArgs(new string(cmdStr)));
        }
    }

    /// <summary>
    /// Like the other command callbacks, this one fires only for the active document and wraps the
    /// native command name in CommandEventArgs.
    /// </summary>
    internal static unsafe void OnCommandWillStart(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireCommandWillStart(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    /// <summary>
    /// Raises CommandEnded with a copy of the command name. It shares the same active-document
    /// guard as CommandWillStart, so a command that started while its document was active is not
    /// reported as ended if another document has become active meanwhile.
    /// </summary>
    internal static unsafe void OnCommandEnded(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireCommandEnded(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    internal static unsafe void OnCommandCancelled(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireCommandCancelled(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    /// <summary>
    /// The failed-command path follows the same guard and args as the ended and cancelled paths.
    /// Only the Fire method differs.
    /// </summary>
    internal static unsafe void OnCommandFailed(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmdStr) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireCommandFailed(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmdStr)));
        }
    }

    /// <summary>
    /// firstLine is the native text handed over for the starting Lisp expression, copied as a
    /// NUL-terminated string.
    /// </summary>
    internal static unsafe void OnLispWillStart(NordaRia.ApplicationServices.CDocumentReactor* a, char* firstLine) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireLispWillStart(new NordaRia.ApplicationServices.LispWillStartEventArgs(new string(firstLine)));
        }
    }

    internal static unsafe void OnLayoutSwitched(NordaRia.ApplicationServices.CDocumentReactor* a, char* newlayoutSwitched) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireLayoutSwitched(new NordaRia.ApplicationServices.LayoutSwitchedEventArgs(new string(newlayoutSwitched)));
        }
    }

    /// <summary>
    /// The args take the new layout name first and the old one second, which matches the parameter
    /// order here.
    /// </summary>
    internal static unsafe void OnLayoutSwitching(NordaRia.ApplicationServices.CDocumentReactor* a, char* newlayoutSwitched, char* oldlayoutSwitched) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireLayoutSwitching(new NordaRia.ApplicationServices.LayoutSwitchingEventArgs(new string(newlayoutSwitched), new string(oldlayoutSwitched)));
        }
    }

    /// <summary>
    /// Lisp end and cancel notifications carry no data, so a plain System.EventArgs is raised.
    /// </summary>
    internal static unsafe void OnLispEnded(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireLispEnded(new System.EventArgs());
        }
    }

    internal static unsafe void OnLispCancelled(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireLispCancelled(new System.EventArgs());
        }
    }

    /// <summary>
    /// Close can be vetoed by a handler. When IsVetoed is set after the event, the native editor's
    /// close-vetoed flag is set to true. Nothing is cleared when no handler vetoes, so a flag that
    /// is already set stays as it was.
    /// </summary>
    internal static unsafe void OnBeginDocumentClose(NordaRia.ApplicationServices.CDocumentReactor* a, OdDbDatabase* pDwg) {
        if (IsReactorDocumentActive(a)) {
            NordaRia.ApplicationServices.DocumentBeginCloseEventArgs b = new NordaRia.ApplicationServices.DocumentBeginCloseEventArgs();
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireBeginDocumentClose(b);
            if (b.IsVetoed) {
                SetEditorCloseVetoed((OdEditorImpl*)odedEditor(), true);
            }
        }
    }

    /// <summary>
    /// Because the active-document test has passed, MdiActiveDocument.Database is the database of
    /// the document this reactor is attached to. That database, not the one being opened, goes into
    /// the args.
    /// </summary>
    internal static unsafe void OnBeginDwgOpen(NordaRia.ApplicationServices.CDocumentReactor* a, char* fileName) {
        if (IsReactorDocumentActive(a)) {
            NordaRia.ApplicationServices.DrawingOpenEventArgs b = new NordaRia.ApplicationServices.DrawingOpenEventArgs(NordaRia.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database, new string(fileName));
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireBeginDwgOpen(b);
        }
    }

    /// <summary>
    /// Unlike most callbacks here, this one has no active-document guard, so it fires for any
    /// document. A null pDb produces args whose database is null instead of a wrapper.
    /// </summary>
    internal static unsafe void OnEndDwgOpen(NordaRia.ApplicationServices.CDocumentReactor* a, char* filename, OdDbDatabase* pDb) {
        NordaRia.DatabaseServices.Database c = null;
        if (pDb != null) {
            // Wraps the native database pointer as a managed RXObject, passing false as the second
            // argument, and casts the result to Database.
            c = (NordaRia.DatabaseServices.Database)(object)NordaRia.Runtime.RXObject.Create((System.IntPtr)(void*)pDb, false);
        }
        NordaRia.ApplicationServices.DrawingOpenEventArgs b = new NordaRia.ApplicationServices.DrawingOpenEventArgs(c, new string(filename));
        DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireEndDwgOpen(b);
    }

    /// <summary>
    /// Fires CloseAborted on the active document only, which lets handlers learn that a close they
    /// saw starting did not go through.
    /// </summary>
    internal static unsafe void OnCloseAborted(NordaRia.ApplicationServices.CDocumentReactor* a, OdDbDatabase* pDwg) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireCloseAborted(new System.EventArgs());
        }
    }

    internal static unsafe void OnCloseWillStart(NordaRia.ApplicationServices.CDocumentReactor* a, OdDbDatabase* pDwg) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireCloseWillStart(new System.EventArgs());
        }
    }

    /// <summary>
    /// Selection and view changes carry no payload and use the same active-document guard.
    /// </summary>
    internal static unsafe void OnImpliedSelectionChanged(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireImpliedSelectionChanged(new System.EventArgs());
        }
    }

    internal static unsafe void OnViewChanged(NordaRia.ApplicationServices.CDocumentReactor* a) {
        if (IsReactorDocumentActive(a)) {
            DocumentHandleTarget((DocumentRoot*)((nint)a + 8)).FireViewChanged(new System.EventArgs());
        }
    }

    /// <summary>
    /// Same GCHandle lookup as DocumentCollectionHandleTarget, except the target is cast to
    /// Document. Every document callback reads its slot 8 bytes into the reactor.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.ApplicationServices.Document DocumentHandleTarget(DocumentRoot* a) {
        return (NordaRia.ApplicationServices.Document)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// The first 32-bit field of the reactor array buffer is its reference count. This adds one to
    /// it in place.
    /// </summary>
    internal static unsafe void EventReactorArrayBufferAddRef(OdRxEventReactorPtrArray.Buffer* a) {
        *(int*)a = *(int*)a + 1;
    }

    /// <summary>
    /// The array object holds a pointer to its element data, and the buffer header sits 16 bytes
    /// before that data. For example, data at 0x1010 gives a header at 0x1000.
    /// </summary>
    internal static unsafe OdRxEventReactorPtrArray.Buffer* EventReactorArrayBuffer(OdRxEventReactorPtrArray* a) {
        return (OdRxEventReactorPtrArray.Buffer*)(*(int*)a - 16);
    }

    internal static unsafe OdRxEventReactor** EventReactorArrayData(OdRxEventReactorPtrArray* a) {
        return (OdRxEventReactor**)(*(int*)a);
    }

    /// <summary>
    /// The ContextMenuExtension handle slot lies 4 bytes into the native object. Popup is raised
    /// only when the handle's target is not null.
    /// </summary>
    internal static unsafe void OnContextMenuPopup(NordaRia.Windows.ContextMenuExtImpl* a) {
        NordaRia.Windows.ContextMenuExtImpl* root = (NordaRia.Windows.ContextMenuExtImpl*)((nint)a + 4);
        if (GetContextMenuExtension((ContextMenuExtensionRoot*)root) != null) {
            ContextMenuExtensionHandleTarget((ContextMenuExtensionRoot*)root).FirePopup(new System.EventArgs());
        }
    }

    internal static unsafe void DestructUIContext(OdEdUIContext* a) {
        DestructRxObject((OdRxObject*)a);
    }

    /// <summary>
    /// A MenuItemPair stores the uint key at offset 0 and the MenuItem GCHandle at offset 4.
    /// Destruction frees only the handle.
    /// </summary>
    internal static unsafe void DestructMenuItemPair(std.MenuItemPair* a) {
        FreeMenuItemHandle((MenuItemRoot*)((nint)a + 4));
    }

    /// <summary>
    /// Prefers a public static method named Create whose return type is exactly the requested type,
    /// and otherwise falls back to Activator.CreateInstance. Create is invoked with null arguments,
    /// so it must take no parameters. The fallback needs a public parameterless constructor.
    /// </summary>
    internal static object CreateTypeInstance(System.Type type) {
        System.Reflection.MethodInfo create = type.GetMethod("Create", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        if (create != (System.Reflection.MethodInfo)null && create.ReturnType == type) {
            return create.Invoke((object)null, (object[])null);
        }
        return System.Activator.CreateInstance(type);
    }

    /// <summary>
    /// Two map iterators are equal when they hold the same node pointer. This returns the negation
    /// of that test.
    /// </summary>
    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MenuItemMapConstIteratorNotEquals(std.MenuItemMapConstIterator* a, std.MenuItemMapConstIterator* _Right) {
        return (byte)((byte)(*(int*)a == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// In a map node, the stored value (key plus MenuItem handle) begins at byte 16, after the link
    /// and flag fields.
    /// </summary>
    internal static unsafe std.MenuItemMapValue* MenuItemMapIteratorValue(std.MenuItemMapIterator* a) {
        return (std.MenuItemMapValue*)(*(int*)a + 16);
    }

    /// <summary>
    /// The end iterator is the tree's head node, the first word of the tree.
    /// </summary>
    internal static unsafe std.MenuItemMapIterator* MenuItemMapEnd(std.MenuItemTree* a, std.MenuItemMapIterator* b) {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Zeroes the head pointer and the element count, then stores a newly bought head node as the
    /// tree's sentinel. The slot is cleared first so it never holds garbage while the head is being
    /// allocated.
    /// </summary>
    internal static unsafe std.MenuItemMap* MenuItemMapConstruct(std.MenuItemMap* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)MenuItemMapBuyHeadNode((std.MenuItemTreeCompAlloc*)a);
        return a;
    }

    /// <summary>
    /// Resolves the 32-bit handle slot to the MenuItem it keeps alive.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Windows.MenuItem GetMenuItem(MenuItemRoot* a) {
        return (NordaRia.Windows.MenuItem)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// Frees the GCHandle and then zeroes the slot. After that, resolving the slot again, or
    /// freeing it a second time, makes GCHandle.FromIntPtr throw rather than reach a stale handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeMenuItemHandle(MenuItemRoot* a) {
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// GCHandle.Alloc(object) creates a Normal handle, which keeps the MenuItem alive until
    /// FreeMenuItemHandle is called. The handle value is truncated to 32 bits when stored.
    /// </summary>
    internal static unsafe MenuItemRoot* InitMenuItemHandle(MenuItemRoot* a, NordaRia.Windows.MenuItem t) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)a = (int)b.ToPointer();
        return a;
    }

    /// <summary>
    /// Resolves the same slot layout as GetContextMenuExtension, and the two do the same lookup.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Windows.ContextMenuExtension ContextMenuExtensionHandleTarget(ContextMenuExtensionRoot* a) {
        return (NordaRia.Windows.ContextMenuExtension)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Windows.ContextMenuExtension GetContextMenuExtension(ContextMenuExtensionRoot* a) {
        return (NordaRia.Windows.ContextMenuExtension)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// Frees the ContextMenuExtension handle and zeroes the slot, mirroring FreeMenuItemHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeContextMenuExtensionHandle(ContextMenuExtensionRoot* a) {
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Pairs with FreeContextMenuExtensionHandle. Each Init must be matched by exactly one Free, or
    /// the extension stays rooted.
    /// </summary>
    internal static unsafe ContextMenuExtensionRoot* InitContextMenuExtensionHandle(ContextMenuExtensionRoot* a, NordaRia.Windows.ContextMenuExtension t) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)a = (int)b.ToPointer();
        return a;
    }

    /// <summary>
    /// The smart pointer's first word is the raw command-stack pointer. It is returned without
    /// changing any reference count.
    /// </summary>
    internal static unsafe OdEdCommandStack* CommandStackPtrGet(OdEdCommandStackPtr* a) {
        return (OdEdCommandStack*)(*(int*)a);
    }

    internal static unsafe std.MenuItemMapValue* AddressOfMenuItemMapValue(std.MenuItemMapValue* _Val) {
        return _Val;
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MenuItemMapConstIteratorEquals(std.MenuItemMapConstIterator* a, std.MenuItemMapConstIterator* _Right) {
        return (byte)(*(int*)a == *(int*)_Right ? 1 : 0) != 0;
    }

    internal static unsafe std.MenuItemMapValue* MenuItemMapIteratorValue2(std.MenuItemMapIterator* a) {
        return (std.MenuItemMapValue*)(*(int*)a + 16);
    }

    /// <summary>
    /// Iterators are a single node pointer. The container argument is not stored.
    /// </summary>
    internal static unsafe std.MenuItemMapIterator* MenuItemMapIteratorConstruct(std.MenuItemMapIterator* a, std.MenuItemTreeNode* _Pnode, std.MenuItemTreeVal* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe std.MenuItemTreeVal* MenuItemMapTreeVal(std.MenuItemTreeCompAlloc* a) {
        return (std.MenuItemTreeVal*)a;
    }

    internal static unsafe std.UIntLess* MenuItemMapComparer(std.MenuItemTreeCompAlloc* a) {
        return (std.UIntLess*)a;
    }

    /// <summary>
    /// Frees the head sentinel, whose pointer is the first word of the tree.
    /// </summary>
    internal static unsafe void MenuItemMapFreeHeadNode(std.MenuItemTreeCompAlloc* a) {
        MenuItemMapDeallocateNode((std.MenuItemNodeAllocator*)a, (std.MenuItemTreeNode*)(*(int*)a));
    }

    /// <summary>
    /// A node's key is the first field of its value, at byte 16 of the node.
    /// </summary>
    internal static unsafe uint* MenuItemMapNodeKey(std.MenuItemTree* a, std.MenuItemTreeNode* _Pnode) {
        return (uint*)((nint)_Pnode + 16);
    }

    /// <summary>
    /// Stores into b the node found by MenuItemMapLowerBoundNode, which may be the head when no key
    /// is large enough.
    /// </summary>
    internal static unsafe std.MenuItemMapIterator* MenuItemMapLowerBound(std.MenuItemTree* a, std.MenuItemMapIterator* b, uint* _Keyval) {
        *(int*)b = (int)MenuItemMapLowerBoundNode(a, _Keyval);
        return b;
    }

    internal static unsafe std.MenuItemTree* MenuItemTreeConstruct(std.MenuItemTree* a, std.UIntLess* _Parg) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)MenuItemMapBuyHeadNode((std.MenuItemTreeCompAlloc*)a);
        return a;
    }

    /// <summary>
    /// The keys are compared as unsigned 32-bit values, so a key of 0xFFFFFFFF sorts last, not as
    /// -1.
    /// </summary>
    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MenuItemKeyLess(std.UIntLess* a, uint* _Left, uint* _Right) {
        return (byte)((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? 1 : 0) != 0;
    }

    internal static unsafe std.MenuItemTreeAllocPair* MenuItemMapPairInner(std.MenuItemTreeCompPair* a) {
        return (std.MenuItemTreeAllocPair*)a;
    }

    internal static unsafe std.UIntLess* MenuItemMapPairComparer(std.MenuItemTreeCompPair* a) {
        return (std.UIntLess*)a;
    }

    internal static unsafe std.MenuItemTreeVal* MenuItemMapInnerTreeVal(std.MenuItemTreeAllocPair* a) {
        return (std.MenuItemTreeVal*)a;
    }

    internal static unsafe std.MenuItemMapValue* MenuItemMapConstIteratorValue(std.MenuItemMapConstIterator* a) {
        return (std.MenuItemMapValue*)(*(int*)a + 16);
    }

    internal static unsafe std.MenuItemMapConstIterator* MenuItemMapConstIteratorConstruct(std.MenuItemMapConstIterator* a, std.MenuItemTreeNode* _Pnode, std.MenuItemTreeVal* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe void MenuItemMapFreeNode(std.MenuItemTreeCompAlloc* a, std.MenuItemTreeNode* _Pnode) {
        MenuItemMapDeallocateNode((std.MenuItemNodeAllocator*)a, _Pnode);
    }

    /// <summary>
    /// Has the same body as MenuItemMapConstruct: it clears the two words and then stores a new
    /// head node.
    /// </summary>
    internal static unsafe std.MenuItemTreeCompAlloc* MenuItemMapCompAllocConstruct(std.MenuItemTreeCompAlloc* a, std.UIntLess* _Parg) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)MenuItemMapBuyHeadNode(a);
        return a;
    }

    internal static unsafe uint* MenuItemMapKeyOfValue(std.MenuItemTree* a, std.MenuItemMapValue* _Val) {
        return (uint*)_Val;
    }

    internal static unsafe std.MenuItemMapUncheckedIterator* MenuItemMapIteratorBaseConstruct(std.MenuItemMapUncheckedIterator* a, std.MenuItemTreeNode* _Pnode, std.MenuItemTreeVal* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    /// <summary>
    /// The head node stores the leftmost node at offset 0, the root at offset 4 and the rightmost
    /// node at offset 8. These three accessors read those words from the head.
    /// </summary>
    internal static unsafe std.MenuItemTreeNode** MenuItemMapLeftmost(std.MenuItemTreeVal* a) {
        return (std.MenuItemTreeNode**)(*(int*)a);
    }

    internal static unsafe std.MenuItemNodeAllocator* MenuItemMapAllocator(std.MenuItemTreeCompAlloc* a) {
        return (std.MenuItemNodeAllocator*)a;
    }

    internal static unsafe void MenuItemMapConstructHead(std.MenuItemTreeCompAlloc* a) {
        *(int*)a = (int)MenuItemMapBuyHeadNode(a);
    }

    internal static unsafe std.MenuItemNodeAllocator* MenuItemMapInnerAllocator(std.MenuItemTreeAllocPair* a) {
        return (std.MenuItemNodeAllocator*)a;
    }

    internal static unsafe std.MenuItemMapConstIterator* MenuItemMapConstIteratorInit(std.MenuItemMapConstIterator* a) {
        MenuItemMapUncheckedConstIteratorInit((std.MenuItemMapUncheckedIterator*)a);
        return a;
    }

    internal static unsafe std.MenuItemTreeNode** MenuItemMapRightmost(std.MenuItemTreeVal* a) {
        return (std.MenuItemTreeNode**)(*(int*)a + 8);
    }

    internal static unsafe std.MenuItemTreeNode** MenuItemMapRoot(std.MenuItemTreeVal* a) {
        return (std.MenuItemTreeNode**)(*(int*)a + 4);
    }

    /// <summary>
    /// Frees every node below and including _Rootnode. Each right subtree is handled by recursion,
    /// while the loop walks down the left children. A node is nil when its byte at offset 13 is
    /// non-zero. The left child is read before the node is deallocated, and each node's MenuItem
    /// handle is freed before its memory.
    /// </summary>
    internal static unsafe void MenuItemMapEraseSubtree(std.MenuItemTree* a, std.MenuItemTreeNode* _Rootnode) {
        std.MenuItemTreeNode* b = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0) {
            do {
                MenuItemMapEraseSubtree(a, (std.MenuItemTreeNode*)(*(int*)((nint)b + 8)));
                b = (std.MenuItemTreeNode*)(*(int*)b);
                std.MenuItemMapValue* c = (std.MenuItemMapValue*)((nint)_Rootnode + 16);
                FreeMenuItemHandle((MenuItemRoot*)((nint)c + 4));
                MenuItemMapDeallocateNode((std.MenuItemNodeAllocator*)a, _Rootnode);
                _Rootnode = b;
            } while (*(sbyte*)((nint)b + 13) == 0);
        }
    }

    internal static unsafe std.MenuItemTreeNode* MenuItemMapAllocateNodes(std.MenuItemNodeAllocator* a, uint _Count) {
        uint b = _Count * 24u;
        if (178956970u < _Count) {
            b = uint.MaxValue;
        }
        void* c;
        if (b >= 4096u) {
            c = AllocateManuallyVectorAligned(b);
        } else if (b != 0u) {
            c = @new(b);
        } else {
            c = null;
        }
        return (std.MenuItemTreeNode*)c;
    }

    /// <summary>
    /// Builds a node holding a copy of the pair first, then links it in with
    /// MenuItemMapInsertNoHint, which writes the outcome into b. The value pointer passed is
    /// node+16.
    /// </summary>
    internal static unsafe std.MenuItemMapInsertResult* MenuItemMapInsert(std.MenuItemMap* a, std.MenuItemMapInsertResult* b, std.MenuItemPair* _Val) {
        std.MenuItemTreeNode* c = MenuItemMapBuyNode((std.MenuItemTreeCompAlloc*)a, _Val);
        MenuItemMapInsertNoHint((std.MenuItemTree*)a, b, false, (std.MenuItemMapValue*)((nint)c + 16), c);
        return b;
    }

    internal static unsafe std.MenuItemTreeVal* AddressOfMenuItemMapTreeVal(std.MenuItemTreeVal* _Val) {
        return _Val;
    }

    internal static unsafe std.MenuItemMapValue* AddressOfMenuItemMapValue2(std.MenuItemMapValue* _Val) {
        return _Val;
    }

    /// <summary>
    /// Walks from the root, keeping as candidate the last node whose key is not less than the
    /// search key. It moves right past smaller keys and left otherwise. It returns the first node
    /// with key &gt;= the search key, or the head when there is none. For example, with keys 3, 7
    /// and 9, a search for 5 gives 7 and a search for 10 gives the head.
    /// </summary>
    internal static unsafe std.MenuItemTreeNode* MenuItemMapLowerBoundNode(std.MenuItemTree* a, uint* _Keyval) {
        std.MenuItemTreeNode* b;
        std.MenuItemTreeNode* c = (std.MenuItemTreeNode*)(*(int*)a);
        b = (std.MenuItemTreeNode*)(*(int*)((nint)c + 4));
        if (*(sbyte*)((nint)b + 13) == 0) {
            uint d = (uint)(*(int*)_Keyval);
            do {
                if ((byte)((uint)(*(int*)((nint)b + 16)) < d ? 1 : 0) != 0) {
                    b = (std.MenuItemTreeNode*)(*(int*)((nint)b + 8));
                } else {
                    c = b;
                    b = (std.MenuItemTreeNode*)(*(int*)b);
                }
            } while (*(sbyte*)((nint)b + 13) == 0);
        }
        return c;
    }

    internal static unsafe void MenuItemMapDeallocateNode(std.MenuItemNodeAllocator* _Al, std.MenuItemTreeNode* _Ptr) {
        delete((void*)_Ptr, 24u);
    }

    /// <summary>
    /// Clears the head pointer and the count. Unlike the constructors above, it does not buy a head
    /// node.
    /// </summary>
    internal static unsafe std.MenuItemTreeCompPair* MenuItemMapPairConstruct(std.MenuItemTreeCompPair* a, std._One_then_variadic_args_t tag, std.UIntLess* _Val1, std._Zero_then_variadic_args_t* b) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static unsafe uint* MenuItemMapValueKey(std.MenuItemMapValue* _Val) {
        return (uint*)_Val;
    }

    /// <summary>
    /// Destroying a value only frees its MenuItem handle, and the key needs no cleanup.
    /// </summary>
    internal static unsafe void MenuItemMapDestroyValue(std.MenuItemNodeAllocator* allocator, std.MenuItemMapValue* _Ptr) {
        FreeMenuItemHandle((MenuItemRoot*)((nint)_Ptr + 4));
    }

    internal static unsafe void SwapChar(sbyte* _Left, sbyte* _Right) {
        sbyte a = *_Left;
        *_Left = *_Right;
        *_Right = a;
    }

    internal static unsafe std.MenuItemTreeNode** AddressOfMenuItemMapNodePtr(std.MenuItemTreeNode** _Val) {
        return _Val;
    }

    internal static unsafe void MenuItemMapConstructNodePtr(std.MenuItemNodeAllocator* allocator, std.MenuItemTreeNode** _Ptr, std.MenuItemTreeNode** source) {
        *(int*)_Ptr = *(int*)source;
    }

    /// <summary>
    /// Uses the same clamped multiply as MenuItemMapAllocateNodes: 178956970 * 24 = 4294967280,
    /// while one more node would overflow.
    /// </summary>
    internal static uint MenuItemMapNodesSize(uint _Count) {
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

    internal static unsafe void* AllocateBlock(uint _Bytes) {
        if (_Bytes >= 4096u) {
            return AllocateManuallyVectorAligned(_Bytes);
        }
        if (_Bytes != 0u) {
            return @new(_Bytes);
        }
        return null;
    }

    /// <summary>
    /// Frees the handle and, when bit 0 of flags is set, also releases the 8-byte value itself. The
    /// pointer is returned either way.
    /// </summary>
    internal static unsafe void* MenuItemMapValueScalarDelete(std.MenuItemMapValue* a, uint flags) {
        FreeMenuItemHandle((MenuItemRoot*)((nint)a + 4));
        if ((flags & 1u) != 0u) {
            delete((void*)a, 8u);
        }
        return (void*)a;
    }

    internal static unsafe void DestructMenuItemMapValue(std.MenuItemMapValue* a) {
        FreeMenuItemHandle((MenuItemRoot*)((nint)a + 4));
    }

    internal static unsafe std.MenuItemTreeVal* MenuItemMapTreeVal2(std.MenuItemTreeCompAlloc* a) {
        return (std.MenuItemTreeVal*)a;
    }

    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MenuItemMapKeyLess(std.MenuItemTree* a, uint* _Left, uint* _Right) {
        return (byte)((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? 1 : 0) != 0;
    }

    internal static unsafe std.MenuItemTreeAllocPair* MenuItemMapPairInner2(std.MenuItemTreeCompPair* a) {
        return (std.MenuItemTreeAllocPair*)a;
    }

    internal static unsafe std.MenuItemTreeVal* MenuItemMapInnerTreeVal2(std.MenuItemTreeAllocPair* a) {
        return (std.MenuItemTreeVal*)a;
    }

    internal static unsafe std.UIntLess* MenuItemMapComparer2(std.MenuItemTreeCompAlloc* a) {
        return (std.UIntLess*)a;
    }

    internal static unsafe std.UIntLess* MenuItemMapPairComparer2(std.MenuItemTreeCompPair* a) {
        return (std.UIntLess*)a;
    }

    internal static unsafe uint* ForwardMenuItemKey(uint* _Arg) {
        return _Arg;
    }

    internal static unsafe MenuItemRoot* ForwardMenuItemHandle(MenuItemRoot* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the key into offset 0 and fills the handle slot at offset 4 from _Val2 through
    /// InitMenuItemHandle.
    /// </summary>
    internal static unsafe std.MenuItemPair* MenuItemPairConstruct(std.MenuItemPair* a, uint* _Val1, MenuItemRoot* _Val2) {
        *(int*)a = *(int*)_Val1;
        InitMenuItemHandle((MenuItemRoot*)((nint)a + 4), _Val2);
        return a;
    }

    internal static unsafe std.MenuItemPair* ForwardMenuItemPair(std.MenuItemPair* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Does the same as MenuItemMapInsert, but takes the tree pointer directly.
    /// </summary>
    internal static unsafe std.MenuItemMapInsertResult* MenuItemTreeInsert(std.MenuItemTree* a, std.MenuItemMapInsertResult* b, std.MenuItemPair* c) {
        std.MenuItemTreeNode* d = MenuItemMapBuyNode((std.MenuItemTreeCompAlloc*)a, c);
        MenuItemMapInsertNoHint(a, b, false, (std.MenuItemMapValue*)((nint)d + 16), d);
        return b;
    }

    internal static unsafe void MenuItemMapDestroyNodePtr(std.MenuItemNodeAllocator* allocator, std.MenuItemTreeNode** _Ptr) {
    }

    internal static unsafe std.UIntLess* ForwardMenuItemMapComparer(std.UIntLess* _Arg) {
        return _Arg;
    }

    internal static unsafe std._Zero_then_variadic_args_t* ForwardZeroArgsTag(std._Zero_then_variadic_args_t* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Clears both words of the pair without allocating a head.
    /// </summary>
    internal static unsafe std.MenuItemTreeAllocPair* MenuItemMapInnerPairConstruct(std.MenuItemTreeAllocPair* a, std._Zero_then_variadic_args_t tag) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static unsafe sbyte* MoveChar(sbyte* _Arg) {
        return _Arg;
    }

    internal static unsafe std.MenuItemTreeNode** ForwardMenuItemMapNodePtr(std.MenuItemTreeNode** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Adds 35 bytes, that is 31 for rounding up to 32 plus 4 for a back-pointer, and clamps on
    /// overflow. It then rounds the raw address up to a multiple of 32 and saves the raw pointer
    /// just below the result. For example, raw 0x1008 gives 0x102B &amp; ~31 = 0x1020, with 0x1008
    /// stored at 0x101C. The result is always at least 4 bytes past raw and fits inside the block.
    /// </summary>
    internal static unsafe void* AllocateManuallyVectorAligned(uint _Bytes) {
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
        // A null result from @new ends here, and the return after it is never reached.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    /// <summary>
    /// Clears the head pointer and the count only.
    /// </summary>
    internal static unsafe std.MenuItemTreeVal* MenuItemMapTreeValConstruct(std.MenuItemTreeVal* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static unsafe std.MenuItemNodeAllocator* MenuItemMapAllocatorCopy(std.MenuItemNodeAllocator* a) {
        return a;
    }

    internal static unsafe std.MenuItemMapIterator* MenuItemMapIteratorInit(std.MenuItemMapIterator* a) {
        MenuItemMapUncheckedIteratorInit((std.MenuItemMapUncheckedIterator*)a);
        return a;
    }

    internal static unsafe void MenuItemMapFreeNode2(std.MenuItemTreeCompAlloc* a, std.MenuItemTreeNode* _Pnode) {
        MenuItemMapDeallocateNode((std.MenuItemNodeAllocator*)a, _Pnode);
    }

    /// <summary>
    /// Frees a node's MenuItem handle before returning its 24 bytes, in the same order EraseSubtree
    /// uses.
    /// </summary>
    internal static unsafe void MenuItemMapDestroyNode(std.MenuItemTree* a, std.MenuItemTreeNode* _Newnode) {
        std.MenuItemMapValue* b = (std.MenuItemMapValue*)((nint)_Newnode + 16);
        FreeMenuItemHandle((MenuItemRoot*)((nint)b + 4));
        MenuItemMapDeallocateNode((std.MenuItemNodeAllocator*)a, _Newnode);
    }

    internal static unsafe std.MenuItemMapConstIterator* MenuItemMapConstIteratorInit2(std.MenuItemMapConstIterator* a) {
        MenuItemMapUncheckedIteratorInit((std.MenuItemMapUncheckedIterator*)a);
        return a;
    }

    /// <summary>
    /// Copies the key and initialises a fresh handle slot from the pair's slot, so the node and the
    /// pair each own a handle to release.
    /// </summary>
    internal static unsafe void MenuItemMapConstructValue(std.MenuItemNodeAllocator* allocator, std.MenuItemMapValue* _Ptr, std.MenuItemPair* pair) {
        *(int*)_Ptr = *(int*)pair;
        InitMenuItemHandle((MenuItemRoot*)((nint)_Ptr + 4), (MenuItemRoot*)((nint)pair + 4));
    }

    internal static unsafe std.MenuItemMapValue* ForwardMenuItemMapValue(std.MenuItemMapValue* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Both maximum sizes are 178956970, the largest node count whose byte size still fits in a
    /// uint.
    /// </summary>
    internal static unsafe uint MenuItemMapMaxSize(std.MenuItemTree* a) {
        return 178956970u;
    }

    internal static unsafe uint MenuItemMapAllocatorMaxSize(std.MenuItemNodeAllocator* allocator) {
        return 178956970u;
    }

    internal static unsafe std.MenuItemNodeAllocator* MenuItemMapAllocator2(std.MenuItemTreeCompAlloc* a) {
        return (std.MenuItemNodeAllocator*)a;
    }

    internal static unsafe std.MenuItemNodeAllocator* MenuItemMapInnerAllocator2(std.MenuItemTreeAllocPair* a) {
        return (std.MenuItemNodeAllocator*)a;
    }

    /// <summary>
    /// Does the same copy as MenuItemMapConstructValue, but returns the value pointer.
    /// </summary>
    internal static unsafe std.MenuItemMapValue* MenuItemMapValueConstruct(std.MenuItemMapValue* a, std.MenuItemPair* _Right) {
        *(int*)a = *(int*)_Right;
        InitMenuItemHandle((MenuItemRoot*)((nint)a + 4), (MenuItemRoot*)((nint)_Right + 4));
        return a;
    }

    internal static unsafe std.MenuItemTreeNode* MenuItemMapBuyNodeIfNil(std.MenuItemTree* a, std.MenuItemTreeNode* _Node, std.MenuItemMapValue* value) {
        return _Node;
    }

    internal static unsafe std.MenuItemMapIterator* ForwardMenuItemMapIterator(std.MenuItemMapIterator* _Arg) {
        return _Arg;
    }

    internal static unsafe bool* ForwardBool(bool* _Arg) {
        return _Arg;
    }

    internal static unsafe std.MenuItemMapIterator* ForwardMenuItemMapIterator2(std.MenuItemMapIterator* _Arg) {
        return _Arg;
    }

    internal static unsafe uint* ForwardMenuItemKey2(uint* _Arg) {
        return _Arg;
    }

    internal static unsafe MenuItemRoot* ForwardMenuItemHandle2(MenuItemRoot* _Arg) {
        return _Arg;
    }

    internal static unsafe void* DefaultAllocate(uint _Bytes) {
        return @new(_Bytes);
    }

    internal static unsafe void IteratorAdopt(std._Iterator_base0* a, void* container) {
    }

    internal static unsafe void* OdrxOperatorNew(uint s) {
        return odrxAlloc(s);
    }

    /// <summary>
    /// Calls copy-if-referenced before handing out a writable element pointer, so that writes
    /// through it do not show in other arrays sharing the buffer. Elements are 4 bytes wide, and
    /// the caller must keep index within the array.
    /// </summary>
    internal static unsafe OdDbObjectId* ObjectIdArrayAt(OdDbObjectIdArray* a, int index) {
        ObjectIdArrayCopyIfReferenced(a);
        return (OdDbObjectId*)(index * 4 + *(int*)a);
    }

    /// <summary>
    /// Releases the buffer held in the first word only when the flag byte at offset 4 is zero.
    /// </summary>
    internal static unsafe void ObjectIdArrayReallocatorDestroy(OdDbObjectIdArray.reallocator* a) {
        if (*(byte*)((nint)a + 4) == 0) {
            ObjectIdArrayBufferRelease(*(int*)a);
        }
    }

    internal static unsafe void ConstructObjectId(OdDbObjectId* pObject) {
        *(int*)pObject = 0;
    }

    /// <summary>
    /// Copies 4-byte ids with overlap handling. When the destination starts inside the source
    /// range, it copies from the end backwards, and otherwise it copies forwards. For example,
    /// moving 3 ids from src to src+4 copies the last id first, so no source id is overwritten
    /// before it is read.
    /// </summary>
    internal static unsafe void MoveObjectIds(OdDbObjectId* pDestination, OdDbObjectId* pSource, int numObjects) {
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
    internal static bool ObjectIdsUseRealloc() {
        return false;
    }

    /// <summary>
    /// Copies forwards one 4-byte id at a time. A destination that starts inside the source range
    /// would read already overwritten ids, which MoveObjectIds avoids.
    /// </summary>
    internal static unsafe void CopyObjectIds(OdDbObjectId* pDestination, OdDbObjectId* pSource, int numObjects) {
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

    internal static unsafe OdDbObjectId* CopyObjectId(OdDbObjectId* a, OdDbObjectId* objectId) {
        *(int*)a = *(int*)objectId;
        return a;
    }

    /// <summary>
    /// Increments the buffer's reference count, its first field, in place.
    /// </summary>
    internal static unsafe void ObjectIdArrayBufferAddRef(OdDbObjectIdArray.Buffer* a) {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe OdDbObjectId* InitObjectId(OdDbObjectId* a) {
        *(int*)a = 0;
        return a;
    }

    internal static unsafe void DestroyObjectIds(OdDbObjectId* pObject) {
    }

    internal static unsafe void DestroyObjectIds(OdDbObjectId* objects, int numObjects) {
    }

    /// <summary>
    /// Element data follows the 16-byte buffer header. ObjectIdArrayBuffer reverses this by
    /// subtracting 16.
    /// </summary>
    internal static unsafe OdDbObjectId* ObjectIdArrayBufferData(OdDbObjectIdArray.Buffer* a) {
        return (OdDbObjectId*)((nint)a + 16);
    }

    internal static unsafe OdDbObjectIdArray.Buffer* ObjectIdArrayBuffer(OdDbObjectIdArray* a) {
        return (OdDbObjectIdArray.Buffer*)(*(int*)a - 16);
    }

    /// <summary>
    /// Releases the buffer by computing the header address 16 bytes before the data pointer.
    /// </summary>
    internal static unsafe void ObjectIdArrayDestroy(OdDbObjectIdArray* a) {
        ObjectIdArrayBufferRelease(*(int*)a - 16);
    }

    /// <summary>
    /// Retargets the handle already stored in a at r's manager instead of allocating a new one.
    /// Each slot keeps ownership of its own handle.
    /// </summary>
    internal static unsafe UserConfigurationManagerRoot* AssignUserConfigurationManagerHandle(UserConfigurationManagerRoot* a, UserConfigurationManagerRoot* r) {
        NordaRia.ApplicationServices.UserConfigurationManager manager = UserConfigurationManagerHandleTarget(r);
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a));
        handle.Target = (object)manager;
        return a;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeUserConfigurationManagerHandle(UserConfigurationManagerRoot* a) {
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Allocates a separate handle to the same target as r, so the new slot and r can each be freed
    /// on their own.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe UserConfigurationManagerRoot* InitUserConfigurationManagerHandle(UserConfigurationManagerRoot* a, UserConfigurationManagerRoot* r) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)r)).Target);
        *(int*)a = (int)handle.ToPointer();
        return a;
    }

    /// <summary>
    /// Roots the manager with a Normal handle until FreeUserConfigurationManagerHandle is called.
    /// </summary>
    internal static unsafe UserConfigurationManagerRoot* InitUserConfigurationManagerHandle(UserConfigurationManagerRoot* a, NordaRia.ApplicationServices.UserConfigurationManager t) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(int*)a = (int)b.ToPointer();
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.ApplicationServices.UserConfigurationManager UserConfigurationManagerHandleTarget(UserConfigurationManagerRoot* a) {
        return (NordaRia.ApplicationServices.UserConfigurationManager)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)a)).Target;
    }

    /// <summary>
    /// Releases a native string through odutDelBuffer, passing the address of the pointer.
    /// </summary>
    internal static unsafe void odutDelString(char** pString) {
        odutDelBuffer((void**)pString);
    }

}
