// Stand-in for the CAD core's system variables (native gcedGetVar): the few that the plug-in reads.
using System;
using System.Collections.Generic;
using System.IO;

internal unsafe partial class Module1
{
    private static readonly Dictionary<string, object> s_vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
    {
        // ユーザー毎の設定フォルダ
        { "ROAMABLEROOTPREFIX", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NordaRia") + Path.DirectorySeparatorChar },
    };

    internal static object gcedGetVar(string name)
    {
        if (!s_vars.TryGetValue(name, out object value))
            throw new NordaRia.Runtime.Exception(NordaRia.Runtime.ErrorStatus.InvalidInput);
        return value;
    }
}
