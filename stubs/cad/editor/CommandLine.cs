// Stand-in for the CAD core's command line (native gced* input functions): prompts are written to the output and
// answered one line at a time from the input (keyboard or script), as the CAD's command line and script files do.
// An empty line is Enter, "*Cancel*" or the end of the input cancels. Arguments of Editor.Command and strings sent
// with SendStringToExecute are read first, in that order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

internal unsafe partial class Module1
{
    internal const int RTNORM = 5100, RTNONE = 5000, RTERROR = -5001, RTCAN = -5002, RTREJ = -5003, RTKWORD = -5005;
    internal const int RSG_NONULL = 1, RSG_NOZERO = 2, RSG_NONEG = 4;

    internal static TextReader CommandInput = Console.In;
    internal static TextWriter CommandOutput = Console.Out;
    internal static bool EchoInput = Console.IsInputRedirected;
    // 図形選択の拾い範囲（図面単位）
    internal static double PickAperture = 1.0;

    private static readonly Stack<Queue<object>> s_commandArgs = new Stack<Queue<object>>();
    private static int s_initGetFlags;
    // initget のキーワード: 入力する名前の後に「_」と全体名（「_」が無ければ同じ名前）
    private static string s_keywords = "";
    private static string s_lastKeyword;

    internal static void gcutPrintf(string text)
    {
        CommandOutput.Write(text);
        CommandOutput.Flush();
    }

    // 次の入力: Command の引数、SendStringToExecute の文字列、入力の行の順。null は入力の終わり
    internal static object ReadInput(string prompt)
    {
        gcutPrintf(prompt);
        object token = null;
        bool echo = true;
        if (s_commandArgs.Count > 0 && s_commandArgs.Peek().Count > 0)
            token = s_commandArgs.Peek().Dequeue();
        else if (s_curDoc != null && NativeDoc(s_curDoc).Input.Count > 0)
            token = NativeDoc(s_curDoc).Input.Dequeue();
        else
        {
            token = CommandInput.ReadLine();
            echo = EchoInput;
        }
        s_inputCancelled |= token == null || (token as string)?.Trim() == "*Cancel*";
        if (echo || token == null)
            gcutPrintf((token == null ? "" : token is string s ? s : Format(token)) + Environment.NewLine);
        return token;
    }

    internal static string Format(object value)
    {
        if (value is Point3d p)
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z);
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    // Command の引数を積んで、コマンドの間だけ先に読ませる
    internal static void PushCommandArgs(IEnumerable<object> args)
    {
        s_commandArgs.Push(new Queue<object>(args));
    }

    internal static void PopCommandArgs()
    {
        s_commandArgs.Pop();
    }

    internal static void gcedAddInputContextReactor(GcApDocument* doc, GcMgInputContextReactor* reactor)
    {
        NativeDoc(doc).InputReactors.Add((IntPtr)reactor);
    }

    internal static void gcedRemoveInputContextReactor(GcApDocument* doc, GcMgInputContextReactor* reactor)
    {
        NativeDoc(doc).InputReactors.Remove((IntPtr)reactor);
    }

    // 入力の前後を、現在の文書のエディタのリアクタに知らせる（グルーが Editor のイベントにする）
    internal static void NotifyInput(Action<IntPtr> notify)
    {
        if (s_curDoc != null)
            foreach (IntPtr r in NativeDoc(s_curDoc).InputReactors.ToArray())
                notify(r);
    }

    private delegate void BeginInput(IntPtr reactor, char* prompt, int flags, char* keywords);

    // 入力の前: プロンプト、initget のフラグとキーワードを知らせる
    private static void NotifyBegin(string prompt, BeginInput begin)
    {
        int flags = s_initGetFlags;
        fixed (char* p = prompt, k = s_keywords)
        {
            char* pp = p, kk = k;
            NotifyInput(r => begin(r, pp, flags, kk));
        }
    }

    // 入力の後: 結果とキーワード（32 ビットの枠の char*）を知らせる
    private static void NotifyEnd(string keyword, Action<IntPtr, IntPtr> end)
    {
        int* kw = NativeSlot(keyword);
        NotifyInput(r => end(r, (IntPtr)kw));
        FreeSlot(kw);
    }

    private static bool Allowed(double value, int flags)
    {
        return !((flags & RSG_NOZERO) != 0 && value == 0) && !((flags & RSG_NONEG) != 0 && value < 0);
    }

    // 32 ビットの枠に置くネイティブの文字列（null なら 0）を読ませ、後で解放する
    private static int* NativeSlot(string text)
    {
        int* slot = (int*)NativeHeap.Alloc(4);
        if (text != null)
        {
            char* chars = (char*)NativeHeap.Alloc((uint)(text.Length + 1) * 2);
            for (int i = 0; i < text.Length; i++)
                chars[i] = text[i];
            *slot = (int)chars;
        }
        return slot;
    }

    private static void FreeSlot(int* slot)
    {
        NativeHeap.Free((void*)*slot);
        NativeHeap.Free(slot);
    }

    internal static int gcedInitGet(int flags, string keywords)
    {
        s_initGetFlags = flags;
        s_keywords = keywords ?? "";
        return RTNORM;
    }

    internal static int gcedGetInput(out string keyword)
    {
        keyword = s_lastKeyword;
        return keyword == null ? RTERROR : RTNORM;
    }

    // 入力を一つ読み、取消・空・キーワードを判定する。値として解釈するのは parse
    private static int Get(string prompt, Func<object, bool> parse)
    {
        int flags = s_initGetFlags;
        string keywords = s_keywords;
        s_initGetFlags = 0;
        s_keywords = "";
        s_lastKeyword = null;
        while (true)
        {
            object token = ReadInput(prompt);
            string text = (token as string)?.Trim();
            if (token == null || text == "*Cancel*")
                return RTCAN;
            if (text == "")
            {
                if ((flags & RSG_NONULL) == 0)
                    return RTNONE;
                continue;
            }
            if (text != null)
            {
                string kw = MatchKeyword(keywords, text);
                if (kw != null)
                {
                    s_lastKeyword = kw;
                    return RTKWORD;
                }
            }
            if (parse(token))
                return RTNORM;
            gcutPrintf("無効な入力です。" + Environment.NewLine);
        }
    }

    // 入力に合うキーワードの全体名: 入力する名前（「_」付きの入力は全体名）の一つ、または一つに決まる頭の文字
    private static string MatchKeyword(string keywords, string text)
    {
        string[] parts = keywords.Split(new[] { '_' }, 2);
        string[] local = parts[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string[] global = parts.Length > 1 ? parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : local;
        string[] names = text.StartsWith("_") ? global : local;
        text = text.TrimStart('_');
        string exact = names.FirstOrDefault(k => k.Equals(text, StringComparison.OrdinalIgnoreCase));
        var prefixed = names.Where(k => k.StartsWith(text, StringComparison.OrdinalIgnoreCase)).ToArray();
        int i = Array.IndexOf(names, exact ?? (prefixed.Length == 1 ? prefixed[0] : null));
        return i < 0 ? null : global[Math.Min(i, global.Length - 1)];
    }

    internal static bool TryParsePoint(string text, out Point3d point)
    {
        point = Point3d.Origin;
        var parts = text.Split(',');
        var values = new double[3];
        if (parts.Length < 2 || parts.Length > 3)
            return false;
        for (int i = 0; i < parts.Length; i++)
        {
            if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                return false;
        }
        point = new Point3d(values[0], values[1], values[2]);
        return true;
    }

    private delegate void BeginPoint(GcMgInputContextReactor* reactor, OdGePoint3d* basePoint, char* prompt, int flags, char* keywords);

    private delegate void EndPoint(GcMgInputContextReactor* reactor, Oda.PromptStatus status, OdGePoint3d* point, char** keyword);

    internal static int gcedGetPoint(bool hasBase, Point3d basePoint, string prompt, out Point3d result)
    {
        return ReadPoint(hasBase, basePoint, prompt, ReactorBeginGetPoint, ReactorEndGetPoint, out result);
    }

    internal static int gcedGetCorner(Point3d basePoint, string prompt, out Point3d result)
    {
        return ReadPoint(true, basePoint, prompt, ReactorBeginGetCorner, ReactorEndGetCorner, out result);
    }

    // 点を読む。前後は種類（点・角）のグルーで知らせる。入力された点は点フィルタとモニタに渡す
    private static int ReadPoint(bool hasBase, Point3d basePoint, string prompt, BeginPoint begin, EndPoint end, out Point3d result)
    {
        Point3d value = Point3d.Origin;
        double* pt = stackalloc double[3] { basePoint.X, basePoint.Y, basePoint.Z };
        NotifyBegin(prompt, (r, p, f, k) => begin((GcMgInputContextReactor*)r, hasBase ? (OdGePoint3d*)pt : null, p, f, k));
        int rc = Get(prompt, token =>
        {
            if (token is Point3d p)
            {
                value = p;
                return true;
            }
            return token is string s && TryParsePoint(s.Trim(), out value) && InputPoint(ref value);
        });
        result = value;
        if (rc == RTNORM)
            s_lastPoint = value;
        pt[0] = value.X;
        pt[1] = value.Y;
        pt[2] = value.Z;
        NotifyEnd(s_lastKeyword, (r, kw) => end((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (OdGePoint3d*)pt, (char**)kw));
        return rc;
    }

    internal static int gcedGetString(bool allowSpaces, string prompt, out string result)
    {
        s_initGetFlags = 0;
        s_keywords = "";
        NotifyBegin(prompt, (r, p, f, k) => ReactorBeginGetString((GcMgInputContextReactor*)r, p, 0));
        object token = ReadInput(prompt);
        int rc = token == null || (token as string) == "*Cancel*" ? RTCAN : RTNORM;
        result = rc == RTCAN ? "" : Format(token);
        if (!allowSpaces)
            result = result.Split(' ')[0];
        NotifyEnd(rc == RTNORM ? result : null, (r, text) => ReactorEndGetString((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (char*)*(int*)text));
        return rc;
    }

    private delegate void EndReal(GcMgInputContextReactor* reactor, Oda.PromptStatus status, double* value, char** keyword);

    internal static int gcedGetReal(string prompt, out double result)
    {
        double* dfault = stackalloc double[1];
        return ReadReal(prompt, 1, (r, p, f, k) => ReactorBeginGetReal((GcMgInputContextReactor*)r, dfault, p, f, k), ReactorEndGetReal, out result);
    }

    internal static int gcedGetDist(bool hasBase, Point3d basePoint, string prompt, out double result)
    {
        double* pt = stackalloc double[3] { basePoint.X, basePoint.Y, basePoint.Z };
        return ReadReal(prompt, 1, (r, p, f, k) => ReactorBeginGetDistance((GcMgInputContextReactor*)r, hasBase ? (OdGePoint3d*)pt : null, p, f, k), ReactorEndGetDistance, out result);
    }

    // 角度は度の数値として読み（AUNITS 0、ANGBASE 0）、ラジアンで返す
    internal static int gcedGetAngle(bool hasBase, Point3d basePoint, string prompt, out double result)
    {
        double* pt = stackalloc double[3] { basePoint.X, basePoint.Y, basePoint.Z };
        return ReadReal(prompt, Math.PI / 180.0, (r, p, f, k) => ReactorBeginGetAngle((GcMgInputContextReactor*)r, hasBase ? (OdGePoint3d*)pt : null, p, f, k), ReactorEndGetAngle, out result);
    }

    // 実数を読み scale を掛けて返す。前後は種類（実数・距離・角度）のグルーで知らせる
    private static int ReadReal(string prompt, double scale, BeginInput begin, EndReal end, out double result)
    {
        int flags = s_initGetFlags;
        double value = 0;
        double* number = stackalloc double[1];
        NotifyBegin(prompt, begin);
        int rc = Get(prompt, token => double.TryParse(Format(token).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && Allowed(value, flags));
        result = value * scale;
        *number = result;
        NotifyEnd(s_lastKeyword, (r, kw) => end((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, number, (char**)kw));
        return rc;
    }

    internal static int gcedGetInt(string prompt, out int result)
    {
        int flags = s_initGetFlags;
        int value = 0;
        int* number = stackalloc int[1];
        NotifyBegin(prompt, (r, p, f, k) => ReactorBeginGetInteger((GcMgInputContextReactor*)r, number, p, f, k));
        int rc = Get(prompt, token => int.TryParse(Format(token).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && Allowed(value, flags));
        result = value;
        *number = value;
        NotifyEnd(s_lastKeyword, (r, kw) => ReactorEndGetInteger((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, number, (char**)kw));
        return rc;
    }

    internal static int gcedGetKword(string prompt, out string result)
    {
        NotifyBegin(prompt, (r, p, f, k) => ReactorBeginGetKeyword((GcMgInputContextReactor*)r, p, f, k));
        int rc = Get(prompt, token => false);
        result = rc == RTKWORD ? s_lastKeyword : "";
        rc = rc == RTKWORD ? RTNORM : rc;
        NotifyEnd(rc == RTNORM ? result : null, (r, kw) => ReactorEndGetKeyword((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (char**)kw));
        return rc;
    }

    internal static int gcedGetFileD(string prompt, string defaultName, string extension, int flags, out string result)
    {
        // One line read from the input stands in for the file dialog the CAD's getfiled opens; the
        // flags argument is ignored, the default name applies only to an empty answer, and the
        // extension is added only when the answer has none.
        int rc = gcedGetString(true, prompt, out result);
        if (rc == RTNORM && result == "")
            result = defaultName ?? "";
        if (rc == RTNORM && result == "")
            return RTNONE;
        if (rc == RTNORM && !string.IsNullOrEmpty(extension) && !Path.HasExtension(result))
            result += "." + extension;
        return rc;
    }

    // 図形の選択: 点を読み、その点に最も近い図形を拾う（ObjectId の引数はそのまま）
    internal static int gcedEntSel(string prompt, out ObjectId id, out Point3d pickPoint)
    {
        NotifyBegin(prompt, (r, p, f, k) => ReactorBeginEntsel((GcMgInputContextReactor*)r, p, f, k));
        int rc = ReadPick(prompt, out id, out pickPoint);
        int* entity = stackalloc int[1] { (int)id.OldIdPtr };
        double* pt = stackalloc double[3] { pickPoint.X, pickPoint.Y, pickPoint.Z };
        NotifyInput(r => ReactorEntityEnding((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (OdDbObjectId*)entity, (OdGePoint3d*)pt, null));
        NotifyEnd(s_lastKeyword, (r, kw) => ReactorEndEntsel((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (OdDbObjectId*)entity, (OdGePoint3d*)pt, (char*)*(int*)kw));
        return rc;
    }

    // 入れ子の図形の選択（nentselp）: 点を読み（usePickPoint なら与えた点で）、ブロック参照の中の図形まで拾う。
    // 変換と、それを含む参照（内側から）も返す。後の知らせでは参照を RTENAME の resbuf の並びにする
    internal static int gcedNEntSelP(string prompt, bool usePickPoint, ref Point3d at, out ObjectId id, out Matrix3d transform, out ObjectId[] containers)
    {
        NotifyBegin(prompt, (r, p, f, k) => ReactorBeginNentsel((GcMgInputContextReactor*)r, p, usePickPoint ? 1 : 0, f, k));
        int rc;
        if (usePickPoint)
        {
            id = PickEntity(at);
            rc = id.IsNull ? RTERROR : RTNORM;
            s_lastKeyword = null;
        }
        else
            rc = ReadPick(prompt, out id, out at);
        transform = Matrix3d.Identity;
        containers = new ObjectId[0];
        if (rc == RTNORM)
            id = PickNested(id, at, out transform, out containers);
        int* entity = stackalloc int[1] { (int)id.OldIdPtr };
        double* pt = stackalloc double[3] { at.X, at.Y, at.Z };
        double* xform = stackalloc double[16];
        for (int i = 0; i < 16; i++)
            xform[i] = transform[i / 4, i % 4];
        resbuf* stack = null;
        foreach (ObjectId container in containers.Reverse())
        {
            resbuf* rb = NewResbuf(5006);
            *(int*)rb = (int)stack;
            *(int*)((byte*)rb + 8) = (int)container.OldIdPtr;
            stack = rb;
        }
        NotifyEnd(s_lastKeyword, (r, kw) => ReactorEndNentsel((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (OdDbObjectId*)entity, (OdGePoint3d*)pt, (OdGeMatrix3d*)xform, stack, (char*)*(int*)kw));
        FreeResbufChain(stack);
        return rc;
    }

    // 点を読み、その点に最も近い図形を拾う（ObjectId の引数はそのまま）
    private static int ReadPick(string prompt, out ObjectId id, out Point3d pickPoint)
    {
        ObjectId found = ObjectId.Null;
        Point3d at = Point3d.Origin;
        int rc = Get(prompt, token =>
        {
            if (token is ObjectId oid)
            {
                found = oid;
                return true;
            }
            if (!(token is string s) || !TryParsePoint(s.Trim(), out at))
                return false;
            found = PickEntity(at);
            if (found.IsNull)
                gcutPrintf("図形が見つかりません。" + Environment.NewLine);
            return !found.IsNull;
        });
        id = found;
        pickPoint = at;
        return rc;
    }

    // 複数選択: 点・ObjectId・ALL を空入力まで読み、accept（フィルタ）に合う図形を選ぶ。mode の ":S" は選べば終わり、
    // ":D" は重複を許す。initget のキーワードはキーワードの、その他の文字はその他のコールバックに渡す。
    // 始め、選んで加えるたび、終わりを入力のリアクタに知らせる
    internal static int gcedSSGet(string mode, string prompt, Func<ObjectId, bool> accept, out List<KeyValuePair<ObjectId, Point3d?>> selection)
    {
        // Only the ":D" and ":S" parts of mode are read; other modes such as "X", which in the
        // CAD's ssget select from the whole drawing without prompting, change nothing here, and
        // window, crossing and fence selection are not offered.
        int flags = (mode.Contains(":D") ? 2 : 0) | (mode.Contains(":S") ? 0x10 : 0);
        string keywords = s_keywords;
        s_initGetFlags = 0;
        s_keywords = "";
        var picked = new List<KeyValuePair<ObjectId, Point3d?>>();
        fixed (char* p = prompt, k = keywords, m = mode)
        {
            char* pp = p, kk = k, mm = m;
            NotifyInput(r => ReactorBeginSSGet((GcMgInputContextReactor*)r, pp, 0, kk, mm, null, null));
        }
        int rc;
        while (true)
        {
            object token = ReadInput(prompt);
            string text = token is ObjectId ? null : Format(token).Trim();
            if (token == null || text == "*Cancel*")
            {
                rc = RTCAN;
                break;
            }
            if (text == "")
            {
                rc = picked.Count > 0 ? RTNORM : RTERROR;
                break;
            }
            var found = new List<KeyValuePair<ObjectId, Point3d?>>();
            string kw = text == null ? null : MatchKeyword(keywords, text);
            Point3d at = Point3d.Origin;
            bool isPoint = text != null && TryParsePoint(text, out at);
            ObjectId atPoint = isPoint ? PickEntity(at) : ObjectId.Null;
            if (token is ObjectId oid)
                found.Add(new KeyValuePair<ObjectId, Point3d?>(oid, null));
            else if (!atPoint.IsNull)
                found.Add(new KeyValuePair<ObjectId, Point3d?>(atPoint, at));
            else if (kw != null && s_kwordCallback != null)
                found.AddRange(TextInput(s_kwordCallback, kw));
            else if (text.Equals("ALL", StringComparison.OrdinalIgnoreCase))
                found.AddRange(SpaceEntities().Select(e => new KeyValuePair<ObjectId, Point3d?>(e.ObjectId, null)));
            else if (!isPoint && s_otherCallback != null)
                found.AddRange(TextInput(s_otherCallback, text));
            else
                gcutPrintf("図形が見つかりません。" + Environment.NewLine);
            int before = picked.Count;
            foreach (var f in found.Where(f => accept(f.Key)))
            {
                if (mode.Contains(":D") || !picked.Any(s => s.Key == f.Key))
                    picked.Add(f);
            }
            if (picked.Count > before)
                NotifyIds(picked.Select(s => s.Key), picked.Skip(before).Select(s => s.Key),
                    (r, all, added) => ReactorSelectionAdded((GcMgInputContextReactor*)r, flags, null, (OdDbObjectIdArray*)all, (OdDbObjectIdArray*)added));
            if (mode.Contains(":S") && picked.Count > 0)
            {
                rc = RTNORM;
                break;
            }
        }
        NotifyIds(picked.Select(s => s.Key), null, (r, all, _) => ReactorSelectionEnding((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, flags, null, (OdDbObjectIdArray*)all));
        NotifyIds(rc == RTNORM ? picked.Select(s => s.Key) : null, null, (r, all, _) => ReactorEndSSGet((GcMgInputContextReactor*)r, (Oda.PromptStatus)rc, (OdDbObjectIdArray*)all));
        selection = picked;
        return rc;
    }

    // 現在の文書のモデル空間で、表示されている図形
    internal static List<Entity> SpaceEntities()
    {
        var list = new List<Entity>();
        Database db = gcapDocDatabase(s_curDoc);
        using (var tr = db.TransactionManager.StartTransaction())
        {
            var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
            foreach (ObjectId id in space)
            {
                var ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                var layer = (LayerTableRecord)tr.GetObject(((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))[ent.Layer], OpenMode.ForRead);
                if (ent.Visible && !layer.IsOff)
                    list.Add(ent);
            }
            tr.Commit();
        }
        return list;
    }

    // 点から図形までの距離（曲線は最近点、その他は範囲の内側で 0）
    internal static double PickDistance(Entity ent, Point3d at)
    {
        if (ent is Curve curve)
            return curve.GetClosestPointTo(at, false).DistanceTo(at);
        if (ent is Region region)
        {
            using (var curves = new DBObjectCollection())
            {
                region.Explode(curves);
                return curves.Cast<Curve>().Min(c => c.GetClosestPointTo(at, false).DistanceTo(at));
            }
        }
        Extents3d ext;
        try
        {
            ext = ent.GeometricExtents;
        }
        catch (NordaRia.Runtime.Exception)
        {
            // 範囲の無い図形（中身の無いブロックの参照など）は拾えない
            return double.MaxValue;
        }
        double dx = Math.Max(0, Math.Max(ext.MinPoint.X - at.X, at.X - ext.MaxPoint.X));
        double dy = Math.Max(0, Math.Max(ext.MinPoint.Y - at.Y, at.Y - ext.MaxPoint.Y));
        return Math.Sqrt(dx * dx + dy * dy);
    }

    // ブロック参照の中の図形を拾う（入れ子のブロックも）。containers は内側の参照から
    internal static ObjectId PickNested(ObjectId id, Point3d at, out Matrix3d transform, out ObjectId[] containers)
    {
        transform = Matrix3d.Identity;
        var found = new List<ObjectId>();
        while (id.GetObjectInternal() is BlockReference reference && reference.BlockTableRecord.GetObjectInternal() is BlockTableRecord record)
        {
            Matrix3d placed = transform * reference.BlockTransform;
            var nearest = record.GetEntities().Select(e =>
            {
                var copy = (Entity)e.CloneDetached();
                copy.TransformBy(placed);
                return new KeyValuePair<ObjectId, double>(e.ObjectId, PickDistance(copy, at));
            }).Where(p => p.Value <= PickAperture).OrderBy(p => p.Value).ToList();
            if (nearest.Count == 0)
                break;
            found.Insert(0, id);
            transform = placed;
            id = nearest[0].Key;
        }
        containers = found.ToArray();
        return id;
    }

    // 拾い範囲内で最も近い図形（同じ距離なら後から描いたもの）
    internal static ObjectId PickEntity(Point3d at)
    {
        ObjectId best = ObjectId.Null;
        double bestDistance = PickAperture;
        foreach (var ent in SpaceEntities())
        {
            double d = PickDistance(ent, at);
            if (d <= bestDistance)
            {
                bestDistance = d;
                best = ent.ObjectId;
            }
        }
        return best;
    }
}
