// Stand-in for the CAD core's document manager (native): one in-memory drawing per document, the document lock with
// its reactor notifications (which the glue turns into the managed lock-mode events), the pick-first set and the
// command-line input buffer of each document.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

internal struct GcApDocument
{
}

internal struct GcApDocManagerReactor
{
}

namespace GcAp
{
    internal enum DocLockMode
    {
        kNone = 0,
        kAutoWrite = 1,
        kNotLocked = 2,
        kWrite = 4,
        kProtectedAutoWrite = 0x14,
        kRead = 0x20,
        kXWrite = 0x40
    }
}

// ネイティブ文書の中身（GcApDocument ブロックの先頭 int がこのオブジェクトの GCHandle）
internal sealed class NativeDocument
{
    internal Database Database;
    internal GcAp.DocLockMode LockMode = GcAp.DocLockMode.kNotLocked;
    internal readonly Stack<KeyValuePair<GcAp.DocLockMode, string>> Locks = new Stack<KeyValuePair<GcAp.DocLockMode, string>>();
    internal readonly List<KeyValuePair<ObjectId, Point3d?>> PickFirst = new List<KeyValuePair<ObjectId, Point3d?>>();
    internal readonly Queue<string> Input = new Queue<string>();
    internal readonly List<System.IntPtr> Reactors = new List<System.IntPtr>();
    internal readonly List<System.IntPtr> InputReactors = new List<System.IntPtr>();
    internal string Name;
}

internal unsafe partial class Module1
{
    private static readonly List<System.IntPtr> s_docs = new List<System.IntPtr>();
    private static readonly List<System.IntPtr> s_docReactors = new List<System.IntPtr>();
    private static GcApDocument* s_curDoc;
    private static bool s_lockVetoed;

    internal static NativeDocument NativeDoc(GcApDocument* doc)
    {
        return (NativeDocument)GCHandle.FromIntPtr(new System.IntPtr(*(int*)doc)).Target;
    }

    internal static void gcapAddDocManagerReactor(DocumentCollectionReactor* reactor)
    {
        s_docReactors.Add((System.IntPtr)reactor);
    }

    // 新しい文書を作り、作成・活性化を文書マネージャのリアクタに通知する
    internal static GcApDocument* gcapNewDocument(string name)
    {
        var nd = new NativeDocument { Database = new Database(true, false), Name = name };
        var doc = (GcApDocument*)odrxAlloc(16);
        *(int*)doc = (int)GCHandle.ToIntPtr(GCHandle.Alloc(nd));
        s_docs.Add((System.IntPtr)doc);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentCreateStarted((DocumentCollectionReactor*)r, doc);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentCreated((DocumentCollectionReactor*)r, doc);
        s_curDoc = doc;
        foreach (var r in s_docReactors.ToArray())
            OnDocumentBecameCurrent((DocumentCollectionReactor*)r, doc);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentActivated((DocumentCollectionReactor*)r, doc);
        return doc;
    }

    internal static GcApDocument* gcapCurDocument()
    {
        return s_curDoc;
    }

    // COM の文書オブジェクトの文書: IUnknown が同じ開いた文書（ホストに自動化は無く、ネイティブ文書がその COM オブジェクト）
    internal static GcApDocument* gcapDocumentFromIUnknown(IUnknown* pUnk)
    {
        foreach (var doc in s_docs)
        {
            System.IntPtr unk = Marshal.GetIUnknownForObject(NativeDoc((GcApDocument*)doc));
            Marshal.Release(unk);
            if (unk == (System.IntPtr)pUnk)
                return (GcApDocument*)doc;
        }
        return null;
    }


    internal static Database gcapDocDatabase(GcApDocument* doc)
    {
        return NativeDoc(doc).Database;
    }

    internal static GcAp.DocLockMode gcapDocLockMode(GcApDocument* doc)
    {
        return NativeDoc(doc).LockMode;
    }

    // 文書のロック: 変更前・変更後をリアクタに通知し、拒否されたら元に戻して拒否を通知する
    internal static int gcapLockDocument(GcApDocument* doc, GcAp.DocLockMode mode, string globalCmdName)
    {
        NativeDocument nd = NativeDoc(doc);
        GcAp.DocLockMode previous = nd.LockMode;
        fixed (char* cmd = globalCmdName ?? "")
        {
            foreach (var r in s_docReactors.ToArray())
                cew((DocumentCollectionReactor*)r, doc, previous, mode, previous, cmd);
            nd.LockMode = mode;
            s_lockVetoed = false;
            foreach (var r in s_docReactors.ToArray())
                cex((DocumentCollectionReactor*)r, doc, previous, mode, mode, cmd);
            if (s_lockVetoed)
            {
                nd.LockMode = previous;
                foreach (var r in s_docReactors.ToArray())
                    cev((DocumentCollectionReactor*)r, doc, cmd);
                return -5003; // RTREJ
            }
        }
        nd.Locks.Push(new KeyValuePair<GcAp.DocLockMode, string>(previous, globalCmdName));
        return 5100;
    }

    internal static void gcapUnlockDocument(GcApDocument* doc)
    {
        NativeDocument nd = NativeDoc(doc);
        if (nd.Locks.Count == 0)
            return;
        var top = nd.Locks.Pop();
        GcAp.DocLockMode current = nd.LockMode;
        nd.LockMode = top.Key;
        fixed (char* cmd = "#" + top.Value)
        {
            foreach (var r in s_docReactors.ToArray())
                cex((DocumentCollectionReactor*)r, doc, current, top.Key, top.Key, cmd);
        }
    }

    internal static void gcapAddDocReactor(GcApDocument* doc, NordaRia.ApplicationServices.CDocumentReactor* reactor)
    {
        NativeDoc(doc).Reactors.Add((System.IntPtr)reactor);
    }

    internal static void gcapRemoveDocReactor(GcApDocument* doc, NordaRia.ApplicationServices.CDocumentReactor* reactor)
    {
        NativeDoc(doc).Reactors.Remove((System.IntPtr)reactor);
    }

    // 文書を閉じる。スタンドインは DWG を書けないので、保存して閉じることはできない
    internal static void gcapCloseDocument(GcApDocument* doc, bool discardChanges, string fileName)
    {
        if (!discardChanges)
            throw new NordaRia.Runtime.Exception(NordaRia.Runtime.ErrorStatus.NotImplementedYet);
        NativeDocument nd = NativeDoc(doc);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentToBeDestroyed((DocumentCollectionReactor*)r, doc);
        s_docs.Remove((System.IntPtr)doc);
        if (s_curDoc == doc)
            s_curDoc = s_docs.Count > 0 ? (GcApDocument*)s_docs[s_docs.Count - 1] : null;
        GCHandle.FromIntPtr(new System.IntPtr(*(int*)doc)).Free();
        odrxFree(doc);
        nd.Database.Dispose();
        fixed (char* name = nd.Name ?? "")
        {
            foreach (var r in s_docReactors.ToArray())
                OnDocumentDestroyed((DocumentCollectionReactor*)r, name);
        }
    }

    // 先に選ばれた図形（拾った点のあるものは点で選ばれた）
    internal static List<KeyValuePair<ObjectId, Point3d?>> gcedSSGetFirst(GcApDocument* doc)
    {
        return NativeDoc(doc).PickFirst.Where(p => !p.Key.IsErased).ToList();
    }

    internal static void gcedSSSetFirst(GcApDocument* doc, List<KeyValuePair<ObjectId, Point3d?>> selected)
    {
        NativeDocument nd = NativeDoc(doc);
        nd.PickFirst.Clear();
        nd.PickFirst.AddRange(selected);
        foreach (var r in nd.Reactors.ToArray())
            cfp((NordaRia.ApplicationServices.CDocumentReactor*)r);
    }

    // リアクタからのロック拒否
    internal static void eop(GcApDocManagerReactor* reactor)
    {
        s_lockVetoed = true;
    }

    internal static void gcapSendStringToExecute(GcApDocument* doc, string command)
    {
        // 空白と改行は入力の区切り（Enter）
        NativeDocument nd = NativeDoc(doc);
        var token = new System.Text.StringBuilder();
        foreach (char c in command)
        {
            if (c == ' ' || c == '\n')
            {
                nd.Input.Enqueue(token.ToString());
                token.Clear();
            }
            else if (c != '\r')
                token.Append(c);
        }
        if (token.Length > 0)
            nd.Input.Enqueue(token.ToString());
    }
}
