// Stand-in for the CAD core's document manager (native): one in-memory drawing per document, the document lock with
// its reactor notifications (which the glue turns into the managed lock-mode events), the pick-first set and the
// command-line input buffer of each document, and the application's reactors.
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
    private static readonly List<System.IntPtr> s_appReactors = new List<System.IntPtr>();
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

    // アプリケーションのリアクタ（ホストが待機、ダブルクリック、終了を知らせる）
    internal static void gcedAddApplicationReactor(CApplicationReactorImpl* reactor)
    {
        s_appReactors.Add((System.IntPtr)reactor);
    }

    internal static void gcedRemoveApplicationReactor(CApplicationReactorImpl* reactor)
    {
        s_appReactors.Remove((System.IntPtr)reactor);
    }

    internal static void NotifyApplication(System.Action<System.IntPtr> notify)
    {
        foreach (var r in s_appReactors.ToArray())
            notify(r);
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
        ActivateDocument(doc);
        return doc;
    }

    // 文書を現在の文書にする: 前の文書の非活性化、新しい文書の活性化を通知する
    private static void ActivateDocument(GcApDocument* doc)
    {
        if (s_curDoc != null)
            foreach (var r in s_docReactors.ToArray())
                OnDocumentToBeDeactivated((DocumentCollectionReactor*)r, s_curDoc);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentToBeActivated((DocumentCollectionReactor*)r, doc);
        s_curDoc = doc;
        foreach (var r in s_docReactors.ToArray())
            OnDocumentActivated((DocumentCollectionReactor*)r, doc);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentBecameCurrent((DocumentCollectionReactor*)r, doc);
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
                OnDocumentLockModeWillChange((DocumentCollectionReactor*)r, doc, previous, mode, previous, cmd);
            nd.LockMode = mode;
            s_lockVetoed = false;
            foreach (var r in s_docReactors.ToArray())
                OnDocumentLockModeChanged((DocumentCollectionReactor*)r, doc, previous, mode, mode, cmd);
            if (s_lockVetoed)
            {
                nd.LockMode = previous;
                foreach (var r in s_docReactors.ToArray())
                    OnDocumentLockModeChangeVetoed((DocumentCollectionReactor*)r, doc, cmd);
                return RTREJ;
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
                OnDocumentLockModeChanged((DocumentCollectionReactor*)r, doc, current, top.Key, top.Key, cmd);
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
        // 閉じ始め（拒否されたら閉じるのをやめる）と、閉じる直前を文書のリアクタに通知する
        SetEditorCloseVetoed(odedEditor(), false);
        foreach (var r in nd.Reactors.ToArray())
            OnBeginDocumentClose((NordaRia.ApplicationServices.CDocumentReactor*)r, null);
        if (*(byte*)odedEditor() != 0)
        {
            foreach (var r in nd.Reactors.ToArray())
                OnCloseAborted((NordaRia.ApplicationServices.CDocumentReactor*)r, null);
            return;
        }
        foreach (var r in nd.Reactors.ToArray())
            OnCloseWillStart((NordaRia.ApplicationServices.CDocumentReactor*)r, null);
        foreach (var r in s_docReactors.ToArray())
            OnDocumentToBeDestroyed((DocumentCollectionReactor*)r, doc);
        s_docs.Remove((System.IntPtr)doc);
        bool wasCurrent = s_curDoc == doc;
        if (wasCurrent)
            s_curDoc = null;
        GCHandle.FromIntPtr(new System.IntPtr(*(int*)doc)).Free();
        odrxFree(doc);
        nd.Database.Dispose();
        fixed (char* name = nd.Name ?? "")
        {
            foreach (var r in s_docReactors.ToArray())
                OnDocumentDestroyed((DocumentCollectionReactor*)r, name);
        }
        // 次の文書が現在の文書になる
        if (wasCurrent && s_docs.Count > 0)
            ActivateDocument((GcApDocument*)s_docs[s_docs.Count - 1]);
    }

    // 先に選ばれた図形（拾った点のあるものは点で選ばれた）
    internal static List<KeyValuePair<ObjectId, Point3d?>> gcedSSGetFirst(GcApDocument* doc)
    {
        return NativeDoc(doc).PickFirst.Where(p => !p.Key.IsErased).ToList();
    }

    internal static void gcedSSSetFirst(GcApDocument* doc, List<KeyValuePair<ObjectId, Point3d?>> selected)
    {
        NativeDocument nd = NativeDoc(doc);
        // 選ばれた図形が変わらなければ知らせない
        if (nd.PickFirst.Select(p => p.Key).SequenceEqual(selected.Select(p => p.Key)))
            return;
        nd.PickFirst.Clear();
        nd.PickFirst.AddRange(selected);
        foreach (var r in nd.Reactors.ToArray())
            OnImpliedSelectionChanged((NordaRia.ApplicationServices.CDocumentReactor*)r);
    }

    // リアクタからのロック拒否
    internal static void DocManagerReactorVeto(GcApDocManagerReactor* reactor)
    {
        s_lockVetoed = true;
    }

    // コマンドの最中に送られた文字列（そのコマンドが終わってから入力になる）
    private static readonly List<KeyValuePair<System.IntPtr, string>> s_sent = new List<KeyValuePair<System.IntPtr, string>>();

    internal static void SendQueuedStrings()
    {
        var sent = s_sent.ToArray();
        s_sent.Clear();
        foreach (var s in sent.Where(s => s_docs.Contains(s.Key)))
            gcapSendStringToExecute((GcApDocument*)s.Key, s.Value);
    }

    internal static void gcapSendStringToExecute(GcApDocument* doc, string command)
    {
        if (s_commandDepth > 0)
        {
            s_sent.Add(new KeyValuePair<System.IntPtr, string>((System.IntPtr)doc, command));
            return;
        }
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
