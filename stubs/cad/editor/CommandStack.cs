// Stand-in for the CAD core's command stack (native): commands registered by name, run by name from the command
// line, from Editor.Command and from the native gcedCmd of gcap.dll (whose callback is set here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;

internal unsafe partial class Module1
{
    private static readonly Dictionary<string, KeyValuePair<string, Action>> s_commands =
        new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate int CmdCallback(IntPtr resbuf);

    private static CmdCallback s_cmdCallback;
    private static int s_commandDepth;
    // 一番外のコマンドが始まってから入力で取り消されたか
    private static bool s_inputCancelled;

    [DllImport("gcap.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void gcapSetCmdCallback(CmdCallback callback);

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlopen(string fileName, int flags);

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlsym(IntPtr handle, string symbol);

    // プラグインのフォルダの gcap.dll にも同じコールバックを渡す（フォルダごとに別のライブラリとして読まれるため）
    private static void ShareCmdCallback(System.Reflection.Assembly assembly)
    {
        if (assembly.IsDynamic || string.IsNullOrEmpty(assembly.Location))
            return;
        string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(assembly.Location), "gcap.dll");
        IntPtr library = System.IO.File.Exists(path) ? dlopen(path, 2) : IntPtr.Zero;
        IntPtr setter = library == IntPtr.Zero ? IntPtr.Zero : dlsym(library, "gcapSetCmdCallback");
        if (setter != IntPtr.Zero)
            Marshal.GetDelegateForFunctionPointer<SetCmdCallback>(setter)(s_cmdCallback);
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void SetCmdCallback(CmdCallback callback);

    internal static void gcedAddCommand(string group, string name, Action action)
    {
        s_commands[name] = new KeyValuePair<string, Action>(group, action);
        if (s_cmdCallback == null)
        {
            s_cmdCallback = rb =>
            {
                // 例外はネイティブの呼び出し元へ渡さない
                try
                {
                    return gcedCmdS(ResultBuffer.FromResbufObject(rb).AsArray().Select(tv => tv.Value));
                }
                catch (Exception ex)
                {
                    gcutPrintf(ex.Message + Environment.NewLine);
                    return RTERROR;
                }
            };
            gcapSetCmdCallback(s_cmdCallback);
            AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => ShareCmdCallback(e.LoadedAssembly);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                ShareCmdCallback(assembly);
        }
    }

    internal static void gcedRemoveGroup(string group)
    {
        foreach (var name in s_commands.Where(c => c.Value.Key == group).Select(c => c.Key).ToArray())
            s_commands.Remove(name);
    }

    // コマンドを実行する（開始・終了・失敗を文書のリアクタに通知）。未登録なら RTERROR
    internal static int gcedRunCommand(string name)
    {
        var doc = (IntPtr)s_curDoc;
        fixed (char* cmd = name.ToUpperInvariant())
        {
            // The name is looked up exactly as given, so a leading underscore or period, which the
            // CAD's command line accepts before a command name, makes the lookup fail here.
            if (!s_commands.TryGetValue(name, out var command))
            {
                foreach (var r in DocReactors(doc))
                    OnUnknownCommand((NordaRia.ApplicationServices.CDocumentReactor*)r, cmd, null);
                return RTERROR;
            }
            foreach (var r in DocReactors(doc))
                OnCommandWillStart((NordaRia.ApplicationServices.CDocumentReactor*)r, cmd);
            if (s_commandDepth++ == 0)
                s_inputCancelled = false;
            try
            {
                command.Value();
            }
            catch
            {
                foreach (var r in DocReactors(doc))
                    OnCommandFailed((NordaRia.ApplicationServices.CDocumentReactor*)r, cmd);
                throw;
            }
            finally
            {
                // 一番外のコマンドが終わってから、その間に送られた文字列を入力にする
                if (--s_commandDepth == 0)
                    SendQueuedStrings();
            }
            foreach (var r in DocReactors(doc))
            {
                if (s_inputCancelled)
                    OnCommandCancelled((NordaRia.ApplicationServices.CDocumentReactor*)r, cmd);
                else
                    OnCommandEnded((NordaRia.ApplicationServices.CDocumentReactor*)r, cmd);
            }
        }
        return RTNORM;
    }

    // 文書のリアクタ（閉じた文書には無い）
    private static IntPtr[] DocReactors(IntPtr doc)
    {
        return s_docs.Contains(doc) ? NativeDoc((GcApDocument*)doc).Reactors.ToArray() : new IntPtr[0];
    }

    // 先頭がコマンド名、残りはそのコマンドの入力
    internal static int gcedCmdS(IEnumerable<object> args)
    {
        var list = args.ToList();
        if (list.Count == 0)
            return RTERROR;
        PushCommandArgs(list.Skip(1));
        try
        {
            return gcedRunCommand(Format(list[0]).Trim());
        }
        finally
        {
            PopCommandArgs();
        }
    }
}
