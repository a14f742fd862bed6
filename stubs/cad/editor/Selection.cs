// Stand-in for the CAD core's selection helpers (native): the keyword and other-input callbacks of ssget
// (gcedSSSetKwordCallbackPtr, gcedSSSetOtherCallbackPtr), the object id arrays that the selection reactors are given,
// and wcmatch, the wild-card match of selection filters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;

internal unsafe partial class Module1
{
    private static SSSetCallback s_kwordCallback, s_otherCallback;

    internal static int gcedSSSetKwordCallbackPtr(SSSetCallback callback)
    {
        s_kwordCallback = callback;
        return RTNORM;
    }

    internal static int gcedSSSetOtherCallbackPtr(SSSetCallback callback)
    {
        s_otherCallback = callback;
        return RTNORM;
    }

    // 入力をコールバックに渡し、答えの resbuf を読む: RTSTR は表示する文、RTENAME は選ぶ図形
    private static List<KeyValuePair<ObjectId, Point3d?>> TextInput(SSSetCallback callback, string text)
    {
        resbuf* answer;
        fixed (char* t = text)
            answer = callback(t);
        TypedValue[] values = Marshaler.GdsResbufToTypedValues((IntPtr)answer);
        FreeResbufChain(answer);
        foreach (TypedValue tv in values.Where(v => v.TypeCode == 5005))
            gcutPrintf(tv.Value + Environment.NewLine);
        return values.Where(v => v.TypeCode == 5006).Select(v => new KeyValuePair<ObjectId, Point3d?>((ObjectId)v.Value, null)).ToList();
    }

    // ID をネイティブの配列（要素は 32 ビットの ID）にしてリアクタに知らせる（null の並びは null の配列）。
    // 配列の枠は 8 バイト: 64 ビットのポインタとして読まれても上位は 0
    private static void NotifyIds(IEnumerable<ObjectId> all, IEnumerable<ObjectId> added, Action<IntPtr, IntPtr, IntPtr> notify)
    {
        var arrays = new[] { all, added }.Select(ids =>
        {
            if (ids == null)
                return IntPtr.Zero;
            ObjectId[] list = ids.ToArray();
            var array = (OdDbObjectIdArray*)NativeHeap.Alloc(8);
            *(int*)array = (int)EmptyArrayData();
            ObjectIdArrayResize(array, list.Length);
            for (int i = 0; i < list.Length; i++)
                *(int*)ObjectIdArrayGetPtrAt(array, i) = (int)list[i].OldIdPtr;
            return (IntPtr)array;
        }).ToArray();
        NotifyInput(r => notify(r, arrays[0], arrays[1]));
        foreach (IntPtr array in arrays.Where(a => a != IntPtr.Zero))
        {
            DestroyObjectIdArrays((OdDbObjectIdArray*)array);
            NativeHeap.Free((void*)array);
        }
    }

    // wcmatch: 「,」で区切った型のどれかに合うか。# 数字、@ 英字、. 英数字でない一字、* 任意の並び、? 任意の一字、
    // [...] 中のどれか一字（[~...] はどれでもない一字、- は範囲）、型の先頭の ~ は合わないこと、` は次の字そのもの
    internal static bool gcutWcMatch(string text, string pattern)
    {
        // The pattern is split at every comma before any backtick is read, so "`," cannot match a
        // literal comma here as it can in wcmatch.
        foreach (string alternative in pattern.Split(','))
        {
            bool not = alternative.Length > 1 && alternative[0] == '~';
            var regex = new StringBuilder("^");
            for (int i = not ? 1 : 0; i < alternative.Length; i++)
            {
                char c = alternative[i];
                int close = c == '[' ? alternative.IndexOf(']', i + 2) : -1;
                if (c == '#')
                    regex.Append("[0-9]");
                else if (c == '@')
                    regex.Append(@"\p{L}");
                else if (c == '.')
                    regex.Append(@"[^\p{L}0-9]");
                else if (c == '*')
                    regex.Append(".*");
                else if (c == '?')
                    regex.Append('.');
                else if (c == '`' && i + 1 < alternative.Length)
                    regex.Append(Regex.Escape(alternative[++i].ToString()));
                else if (close > 0)
                {
                    string set = alternative.Substring(i + 1, close - i - 1);
                    regex.Append(set[0] == '~' && set.Length > 1 ? "[^" + Regex.Escape(set.Substring(1)) + "]" : "[" + Regex.Escape(set) + "]");
                    i = close;
                }
                else
                    regex.Append(Regex.Escape(c.ToString()));
            }
            if (Regex.IsMatch(text, regex.Append('$').ToString()) != not)
                return true;
        }
        return false;
    }
}
