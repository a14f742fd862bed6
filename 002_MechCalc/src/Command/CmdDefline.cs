/*
 * Runs the defline beam calculation: it takes a line, either picked or found from LineHandle after
 * a double-click, reads section values from a chosen inertia result, and asks for title, material
 * and drawing options seeded from inputs stored on the line. Support and load block references
 * lying on the line are collected, analysed, and drawn as graphs and a result table. The drawing's
 * handles, the inputs and the line's own handle are written back as XData on the line, so a later
 * run can erase the old drawing and reuse the answers. LineHandle is consumed once and cleared in
 * finally whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mechcalc.Enum;
using Mechcalc.Model;
using Mechcalc.Utility;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Runtime;

namespace Mechcalc.Command
{
    /// <summary>
    /// 梁計算コマンド（defline）
    /// 入力の順（1 行に 1 つ、空行 Enter は &lt;&gt; 内の既定値）：
    ///   1. 梁の線分を選択（ダブルクリックからの再実行では無し）
    ///   2. 断面性能の結果（inertia の作図または領域）を選択
    ///   3. 表題  4. 材料名  5. ヤング率 E (N/mm2)  6. 降伏点 Re (N/mm2)
    ///   7. 主軸1の成分の図 Yes/No  8. 主軸2の成分の図 Yes/No  9. せん断力図 Yes/No
    ///   10. 自動分割 Yes/No  11. 分割数（自動分割が No のときだけ）
    /// 支持・荷重：モデル空間のブロック参照で、名前が GEFBW で始まり挿入点が線上にあるもの（位置は線の始点からの距離 mm）
    ///   GEFBWE..:固定 GEFBWF..:固定支持 GEFBWL..:移動支持 GEFBWB..:平行ガイド GEFBWK:集中荷重 GEFBWM:モーメント GEFBWQ:分布荷重
    ///   属性タグ FX, FZ:集中荷重 N（FX は線の向き、FZ は線の左側＝左から右への線では上が正）
    ///            M:モーメント N·m（反時計回りが正）
    ///            W:分布荷重 N/m（FZ と同じ向き）、END:分布荷重の終わりの位置（線の始点からの距離 mm）
    /// 断面：I は断面性能の Ieff（無ければ I1）mm4、A mm2、E N/mm2 で、たわみは mm で表示
    /// </summary>
    public class CmdDefline
    {
        /// <summary>ダブルクリックされた梁の線分のハンドル</summary>
        public static Handle? LineHandle { get; set; }

        /// <summary>XData の登録アプリケーション名</summary>
        private static readonly string[] AppNames = { "DEFLINE_GROUP", "DEFLINE_FORM", "DEFLINE_VALUE", "DEFLINE_LINE" };

        [CommandMethod("defline")]
        public void Defline()
        {
            // Read into a local because the finally block clears the static property, also on
            // every early return.
            var lineHandle = LineHandle;
            try
            {
                var doc = Application.DocumentManager.MdiActiveDocument;
                var db = doc.Database;
                var ed = doc.Editor;

                #region 梁の線分
                ObjectId lineId;
                if (lineHandle.HasValue)
                {
                    // A handle that no longer resolves, or resolves to an erased object, ends the
                    // command instead of falling back to picking a line.
                    if (!db.TryGetObjectId(lineHandle.Value, out lineId) || lineId.IsErased)
                    {
                        Message.ShowError("梁の線分が見つかりません。");
                        return;
                    }
                }
                else
                {
                    var peo = new PromptEntityOptions("\n梁の線分を選択");
                    peo.SetRejectMessage("\n線分を選択してください。");
                    peo.AddAllowedClass(typeof(Line), true);
                    var per = ed.GetEntity(peo);
                    if (per.Status != PromptStatus.OK) { return; }
                    lineId = per.ObjectId;
                }

                // 前回の入力（無ければ既定値）
                var data = new DefLineData
                {
                    IsDrawS = true,
                    IsAutoSplit = true,
                    SplitCount = 10,
                    Title = "梁計算",
                };
                // These defaults only show when the line has no stored form; a successful GetForm
                // replaces the whole object, defaults included.
                data.Material.MaterialName = "SS400";
                data.Material.E = "205000";
                data.Material.Re = "235";
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var hds = new XDataDefline.Handles();
                    // GetForm reads the inputs saved on the line by an earlier run; this
                    // transaction only reads.
                    if (hds.GetForm(tr.GetObject(lineId, OpenMode.ForRead)))
                    {
                        data = hds.FormItems;
                    }
                    tr.Commit();
                }
                #endregion

                #region 断面性能
                var cvs = GetInertia(ed, db);
                if (cvs == null) { return; }
                // Ieff is used when positive, otherwise I1; whichever is taken must still be
                // positive, as must A, since both feed the stiffnesses below.
                var inertia = cvs.Ieff.Value > 0.0 ? cvs.Ieff.Value : cvs.I1.Value;
                if (inertia <= 0.0 || cvs.A.Value <= 0.0)
                {
                    Message.ShowError("断面性能の値が不正です。");
                    return;
                }
                #endregion

                #region 入力
                if (!AskData(ed, data)) { return; }
                if (!data.Material.IsValidate())
                {
                    Message.ShowError("材料の入力が不正です。");
                    return;
                }
                // The split count is checked only when auto split is off; with auto split a stored
                // count below one passes.
                if (!data.IsAutoSplit && data.SplitCount < 1)
                {
                    Message.ShowError("分割数が不正です。");
                    return;
                }
                // The bending moment graph is switched on every run, whatever was stored or
                // entered.
                data.IsDrawMb = true;
                var e = double.Parse(data.Material.E);
                // EI N·m2, EA N
                var ei = e * inertia * 1e-6;
                var ea = e * cvs.A.Value;
                #endregion

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // Opened for write because the new XData is set on the line at the end of this
                    // transaction.
                    var line = (Line)tr.GetObject(lineId, OpenMode.ForWrite);

                    #region 解析
                    var sijiList = GetSijiList(tr, db, line);
                    // A null list means an attribute error was already shown to the user, so the
                    // command stops before anything is drawn.
                    if (sijiList == null) { return; }
                    if (!Siji.Check(sijiList)) { return; }
                    var nodes = Siji.ToInputData(sijiList.ToList(), line.Length);
                    if (!Analysis.Run(nodes, ei, ea))
                    {
                        Message.ShowError("支持が不安定なため解析できません。");
                        return;
                    }
                    var mb = Analysis.GetGraph(nodes, true, data.IsAutoSplit, data.SplitCount);
                    var s = Analysis.GetGraph(nodes, false, data.IsAutoSplit, data.SplitCount);
                    // 荷重方向と主軸1の角度から主軸まわりの成分の割合
                    var th = cvs.FAngle.Value - cvs.MainAngle1.Value;
                    // th is the angle between the load direction and principal axis 1; the
                    // absolute sine and cosine go to the drawing as the two axis shares. Example:
                    // th = π/2 gives c1 = 1 and c2 ≈ 0.
                    var c1 = Math.Abs(Math.Sin(th));
                    var c2 = Math.Abs(Math.Cos(th));
                    var rows = GetRows(nodes, data, cvs, inertia, ei, mb, s);
                    #endregion

                    #region 作図
                    // The application names must be in the registration table before the XData
                    // below that uses them is set.
                    RegisterApps(tr, db);
                    // Runs before the new drawing because it reads the old handles from the line's
                    // current XData, which the new XData then overwrites.
                    EraseOld(tr, db, line);
                    var draw = new DrawDefline(tr, db, line);
                    draw.Draw(nodes, data, mb, s, c1, c2, rows);
                    // All four groups go into one buffer and are set on the line in a single
                    // assignment.
                    using (var rb = new ResultBuffer())
                    {
                        XDataDefline.AppendDeflineGroup(rb, new XDataDefline.Handles(draw));
                        XDataDefline.AppendDeflineForm(rb, data);
                        XDataDefline.AppendDeflineValue(rb);
                        // 梁の線分のダブルクリックでも再実行する
                        XDataDefline.AppendDeflineLine(rb, lineId);
                        line.XData = rb;
                    }
                    tr.Commit();
                    #endregion

                    // The rows reach the command line only after the commit has gone through.
                    rows.ForEach(a => ed.WriteMessage("\n" + a));
                    ed.WriteMessage("\n");
                }
            }
            catch (System.Exception ex)
            {
                Logger.Log.Error(ex);
                Message.ShowError(ex.Message);
            }
            finally
            {
                // Cleared so a later typed defline asks for a line instead of reusing the
                // double-clicked one.
                LineHandle = null;
            }
        }

        #region 入力
        /// <summary>断面性能の結果を選択して計算値を読む</summary>
        private static XData.CalcValues GetInertia(Editor ed, Database db)
        {
            var per = ed.GetEntity("\n断面性能の結果を選択");
            if (per.Status != PromptStatus.OK) { return null; }
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var region = tr.GetObject(per.ObjectId, OpenMode.ForRead);
                // The pick may be a drawn result that stores its region's handle; when that handle
                // resolves to a live object the region is read instead, otherwise the picked
                // object itself.
                var regHandle = XData.GetRegionHandle(region);
                if (regHandle.HasValue && db.TryGetObjectId(regHandle.Value, out var regionId) && !regionId.IsErased)
                {
                    region = tr.GetObject(regionId, OpenMode.ForRead);
                }
                var cvs = new XData.CalcValues();
                // GetBuffer fails when the object carries no inertia values, which is reported as
                // a wrong pick.
                var ok = cvs.GetBuffer(region);
                tr.Commit();
                if (!ok)
                {
                    Message.ShowError("断面性能の結果ではありません。");
                    return null;
                }
                return cvs;
            }
        }

        /// <summary>表題、材料、描くグラフ、分割を順に聞く</summary>
        private static bool AskData(Editor ed, DefLineData data)
        {
            string str;
            bool yes;
            // Each answer is written into data at once, so a cancel midway leaves earlier fields
            // changed; the caller then stops without using them.
            if (!AskString(ed, "表題", data.Title, out str)) { return false; }
            data.Title = str;
            if (!AskString(ed, "材料名", data.Material.MaterialName, out str)) { return false; }
            data.Material.MaterialName = str;
            if (!AskString(ed, "ヤング率 E (N/mm2)", data.Material.E, out str)) { return false; }
            data.Material.E = str;
            if (!AskString(ed, "降伏点 Re (N/mm2)", data.Material.Re, out str)) { return false; }
            data.Material.Re = str;
            if (!AskYesNo(ed, "主軸1の成分の図を描きますか", data.IsDraw1, out yes)) { return false; }
            data.IsDraw1 = yes;
            if (!AskYesNo(ed, "主軸2の成分の図を描きますか", data.IsDraw2, out yes)) { return false; }
            data.IsDraw2 = yes;
            if (!AskYesNo(ed, "せん断力図を描きますか", data.IsDrawS, out yes)) { return false; }
            data.IsDrawS = yes;
            if (!AskYesNo(ed, "自動分割しますか", data.IsAutoSplit, out yes)) { return false; }
            data.IsAutoSplit = yes;
            // The split count is asked only when auto split is off; Enter keeps the current count
            // and any status other than OK or None ends input.
            if (!data.IsAutoSplit)
            {
                var pio = new PromptIntegerOptions("\n区間の分割数")
                {
                    AllowNone = true,
                    DefaultValue = data.SplitCount,
                    UseDefaultValue = true,
                };
                var res = ed.GetInteger(pio);
                if (res.Status == PromptStatus.OK) { data.SplitCount = res.Value; }
                else if (res.Status != PromptStatus.None) { return false; }
            }
            return true;
        }

        /// <summary>文字列を聞く（空は既定値）</summary>
        private static bool AskString(Editor ed, string message, string def, out string value)
        {
            // A null default becomes empty, so the prompt shows <> and Enter returns empty text.
            value = def ?? "";
            var pso = new PromptStringOptions(string.Format("\n{0} <{1}>", message, value))
            {
                AllowSpaces = true,
                DefaultValue = value,
            };
            var res = ed.GetString(pso);
            // OK and None (a bare Enter) continue; any other status, such as a cancel, aborts.
            if (res.Status != PromptStatus.OK && res.Status != PromptStatus.None) { return false; }
            // A non-empty reply is trimmed and used, so a reply of spaces only becomes an empty
            // string and replaces the default.
            if (res.Status == PromptStatus.OK && !string.IsNullOrEmpty(res.StringResult)) { value = res.StringResult.Trim(); }
            return true;
        }

        /// <summary>Yes/No を聞く（空は既定値）</summary>
        private static bool AskYesNo(Editor ed, string message, bool def, out bool value)
        {
            value = def;
            // Keywords are not appended to the message because it already shows [Yes/No] and the
            // default.
            var pko = new PromptKeywordOptions(string.Format("\n{0} [Yes/No] <{1}>", message, def ? "Yes" : "No"))
            {
                AppendKeywordsToMessage = false,
            };
            pko.Keywords.Add("Yes");
            pko.Keywords.Add("No");
            pko.Keywords.Default = def ? "Yes" : "No";
            var res = ed.GetKeywords(pko);
            if (res.Status != PromptStatus.OK && res.Status != PromptStatus.None) { return false; }
            // Any keyword other than Yes counts as No.
            if (res.Status == PromptStatus.OK && !string.IsNullOrEmpty(res.StringResult)) { value = res.StringResult == "Yes"; }
            return true;
        }
        #endregion

        #region 支持・荷重
        /// <summary>線上の支持・荷重のブロック参照を集める（不正な値があれば null）</summary>
        private static List<Siji> GetSijiList(Transaction tr, Database db, Line line)
        {
            var list = new List<Siji>();
            var len = line.Length;
            // The on-line tolerance scales with the line length with a floor of 1. Example: a 5000
            // mm line allows 0.005 mm, and any line shorter than 1 allows 1e-6.
            var tol = Math.Max(len, 1.0) * 1e-6;
            using (var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))
            using (var space = (BlockTableRecord)tr.GetObject(table[BlockTableRecord.ModelSpace], OpenMode.ForRead))
            {
                foreach (ObjectId id in space)
                {
                    var br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                    if (br == null || !br.Name.StartsWith("GEFBW", StringComparison.OrdinalIgnoreCase)) { continue; }
                    // 作図した反力記号は除く
                    if (XDataDefline.GetLineHandle(br).HasValue) { continue; }
                    // The closest point is taken on the segment without extending it, so blocks
                    // beyond either end fail the distance test.
                    var cp = line.GetClosestPointTo(br.Position, false);
                    if (cp.DistanceTo(br.Position) > tol) { continue; }

                    Siji siji;
                    try
                    {
                        // A name the Siji constructor rejects with ArgumentException is logged and
                        // skipped instead of failing the command.
                        siji = new Siji(br.Name);
                    }
                    catch (ArgumentException ex)
                    {
                        Logger.Log.Debug(ex.Message);
                        continue;
                    }
                    siji.BlkId = id;
                    // Position is the distance from the line's start, snapped so values within
                    // tolerance of either end become exactly 0 or the length.
                    siji.PosX = Snap(line.GetDistAtPoint(cp), len, tol);
                    siji.Rotation = line.Angle;

                    // Tags match without regard to case; a repeated tag keeps its last value.
                    var attrs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (ObjectId attId in br.AttributeCollection)
                    {
                        var ar = (AttributeReference)tr.GetObject(attId, OpenMode.ForRead);
                        attrs[ar.Tag] = ar.TextString;
                    }
                    // A missing or blank attribute reads as 0; text that does not parse is
                    // reported and gives null, which makes the whole list null below. Parsing uses
                    // the invariant culture, so "1.5" is read and "1,5" is rejected.
                    Func<string, double?> get = (tag) =>
                    {
                        if (!attrs.TryGetValue(tag, out var text) || string.IsNullOrWhiteSpace(text)) { return 0.0; }
                        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) { return d; }
                        Message.ShowError(string.Format("属性の値が不正です: {0} {1}={2}", br.Name, tag, text));
                        return null;
                    };
                    // All four start at 0, so supports and any other type keep zero loads and pass
                    // the null check.
                    double? fx = 0.0, fz = 0.0, m = 0.0, end = 0.0;
                    switch (siji.Type)
                    {
                        case SijiType.F:
                            fx = get("FX");
                            fz = get("FZ");
                            break;
                        case SijiType.M:
                            m = get("M");
                            break;
                        case SijiType.DStart:
                            fz = get("W");
                            // Unlike other tags, a missing END is an error; a blank END reads as 0
                            // and then fails the range check.
                            if (!attrs.ContainsKey("END"))
                            {
                                Message.ShowError(string.Format("分布荷重の終わりの位置(END)がありません: {0}", br.Name));
                                return null;
                            }
                            end = get("END");
                            if (!end.HasValue) { return null; }
                            siji.EndPosX = Snap(end.Value, len, tol);
                            // The end must lie strictly after the start and not beyond the line.
                            // Example: a load starting at 1000 on a 3000 mm line accepts END 2000
                            // and rejects END 800 or 3500.
                            if (siji.EndPosX <= siji.PosX || siji.EndPosX > len)
                            {
                                Message.ShowError(string.Format("分布荷重の終わりの位置が不正です: END={0}", end.Value));
                                return null;
                            }
                            break;
                    }
                    // A null from any parse rejects the whole list, not only this block.
                    if (!fx.HasValue || !fz.HasValue || !m.HasValue || !end.HasValue) { return null; }
                    siji.Fx = fx.Value;
                    siji.Fz = fz.Value;
                    siji.M = m.Value;
                    list.Add(siji);
                }
            }
            // OrderBy is stable, so blocks at the same position keep their model space order.
            return list.OrderBy(a => a.PosX).ToList();
        }

        /// <summary>位置を丸め、両端の近くは端にする</summary>
        private static double Snap(double pos, double len, double tol)
        {
            // Values within tolerance of an end become that end, others are rounded to six
            // decimals. Example: length 3000 and tolerance 0.003 turn 2999.998 into 3000 and
            // 1234.56789012 into 1234.56789.
            if (Math.Abs(pos) <= tol) { return 0.0; }
            if (Math.Abs(pos - len) <= tol) { return len; }
            return Math.Round(pos, 6);
        }
        #endregion

        #region 結果
        /// <summary>表とコマンドラインに出す結果</summary>
        private static List<string> GetRows(List<Siji> nodes, DefLineData data, XData.CalcValues cvs, double inertia, double ei,
            List<MinMaxPoint> mb, List<MinMaxPoint> s)
        {
            Func<double, string> f = (v) => new ValueEx(v, ValueCategory.Defline).ToString();
            var rows = new List<string>
            {
                data.Title,
                string.Format("材料 {0}  E={1}N/mm2  Re={2}N/mm2", data.Material.MaterialName, data.Material.E, data.Material.Re),
                string.Format("I={0}mm4  A={1}mm2", new ValueEx(inertia, ValueCategory.I), cvs.A),
            };
            var names = new Dictionary<SijiType, string>
            {
                { SijiType.Fixed, "固定" },
                { SijiType.Support, "固定支持" },
                { SijiType.MoveSupport, "移動支持" },
                { SijiType.Guide, "平行ガイド" },
            };
            // Only support types get a reaction row, in node order, and each component is listed
            // only where its IsValid flag is false.
            foreach (var a in nodes.Where(a => names.ContainsKey(a.Type)))
            {
                var r = string.Format("{0} x={1}mm :", names[a.Type], f(a.PosX));
                if (!a.IsValidFx) { r += string.Format(" Rfx={0}N", f(a.Rfx)); }
                if (!a.IsValidFz) { r += string.Format(" Rfz={0}N", f(a.Rfz)); }
                if (!a.IsValidM) { r += string.Format(" Rm={0}N·m", f(a.Rm)); }
                rows.Add(r);
            }
            if (mb.Count > 0)
            {
                // Max and min come from sorting; on ties the earlier point in list order is taken.
                var max = mb.OrderByDescending(a => a.Z).First();
                var min = mb.OrderBy(a => a.Z).First();
                rows.Add(string.Format("最大曲げモーメント Mb={0}N·m (x={1}mm)", f(max.Z), f(max.X)));
                rows.Add(string.Format("最小曲げモーメント Mb={0}N·m (x={1}mm)", f(min.Z), f(min.X)));
                // 曲げ応力（断面係数は Sc, St の小さい方）
                var z = Math.Min(Math.Abs(cvs.Sc.Value), Math.Abs(cvs.St.Value));
                // The smaller absolute section modulus gives the larger stress, and a zero modulus
                // skips the stress row instead of dividing by it.
                if (z > 0.0)
                {
                    // Mb in N·m times 1000 is N·mm, divided by mm3 gives N/mm2. Example: max 2
                    // N·m, min −3 N·m, z 500 give σ = 3·1000/500 = 6.
                    var sigma = Math.Max(Math.Abs(max.Z), Math.Abs(min.Z)) * 1000 / z;
                    rows.Add(string.Format("最大曲げ応力 σ={0}N/mm2", f(sigma)));
                }
            }
            if (s.Count > 0)
            {
                var max = s.OrderByDescending(a => a.Z).First();
                var min = s.OrderBy(a => a.Z).First();
                rows.Add(string.Format("最大せん断力 S={0}N (x={1}mm)", f(max.Z), f(max.X)));
                rows.Add(string.Format("最小せん断力 S={0}N (x={1}mm)", f(min.Z), f(min.X)));
            }
            // The deflection and its position are multiplied by 1000 for the mm row, so they come
            // back in metres.
            var d = Analysis.GetMaxDeflection(nodes, ei, out var xd);
            rows.Add(string.Format("最大たわみ δ={0}mm (x={1}mm)", f(d * 1000), f(xd * 1000)));
            return rows;
        }
        #endregion

        #region 作図
        /// <summary>XData のアプリケーション名を登録</summary>
        private static void RegisterApps(Transaction tr, Database db)
        {
            using (var table = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite))
            {
                // Only names not yet in the table are added, and each new record is also added to
                // the transaction so it is kept.
                foreach (var name in AppNames.Where(a => !table.Has(a)))
                {
                    var rec = new RegAppTableRecord { Name = name };
                    table.Add(rec);
                    tr.AddNewlyCreatedDBObject(rec, true);
                }
            }
        }

        /// <summary>前回の作図（グラフ、文字、ドーナツ、反力記号、表）を消す</summary>
        private static void EraseOld(Transaction tr, Database db, Line line)
        {
            var hds = new XDataDefline.Handles();
            // A line without a stored group, as on the first run, has nothing to erase.
            if (!hds.GetGroup(line)) { return; }
            var handles = new List<Handle> { hds.Block };
            handles.AddRange(hds.PolylineItems);
            handles.AddRange(hds.BlockItems);
            handles.AddRange(hds.DonutItems);
            foreach (var h in handles)
            {
                // Handles that no longer resolve or point to erased objects are skipped, and the
                // beam line itself is never erased even if listed.
                if (!db.TryGetObjectId(h, out var id) || id.IsErased || id == line.ObjectId) { continue; }
                using (var obj = tr.GetObject(id, OpenMode.ForWrite))
                {
                    obj.Erase();
                }
            }
        }
        #endregion
    }
}
