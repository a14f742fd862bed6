// Stand-in for the CAD host program: its own few commands, to draw the input (LINE, ARC, CIRCLE, INSERT), the two that
// the plug-in calls (-BOUNDARY in Boundary.cs, -HATCH), the double-click (GMPOWEREDIT) and LIST, which prints what the
// drawing holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;

namespace Host
{
    internal static class HostCommands
    {
        internal static void Register()
        {
            Module1.gcedAddCommand("HOST", "LINE", Line);
            Module1.gcedAddCommand("HOST", "ARC", Arc);
            Module1.gcedAddCommand("HOST", "CIRCLE", Circle);
            Module1.gcedAddCommand("HOST", "INSERT", Insert);
            Module1.gcedAddCommand("HOST", "-BOUNDARY", Boundary.Command);
            Module1.gcedAddCommand("HOST", "-HATCH", Hatch);
            Module1.gcedAddCommand("HOST", "GMPOWEREDIT", PowerEdit);
            Module1.gcedAddCommand("HOST", "LIST", List);
            Module1.gcedAddCommand("HOST", "PLOT", Plotting.Plot);
            Module1.gcedAddCommand("HOST", "PUBLISH", Plotting.Publish);
        }

        private static Document Doc => Application.DocumentManager.MdiActiveDocument;

        private static Editor Ed => Doc.Editor;

        internal static ObjectId Append(Entity entity)
        {
            Database db = Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                ObjectId id = space.AppendEntity(entity);
                tr.AddNewlyCreatedDBObject(entity, true);
                tr.Commit();
                return id;
            }
        }

        // 点を聞く（空応答で終わる）
        internal static bool GetPoint(string message, Point3d? basePoint, out Point3d point)
        {
            Module1.gcedInitGet(0, null);
            return Module1.gcedGetPoint(basePoint.HasValue, basePoint ?? Point3d.Origin, message.TrimStart('\n') + ": ", out point) == Module1.RTNORM;
        }

        // キーワードを聞く（空応答は RTNONE）
        internal static int GetKeyword(string message, string keywords, out string keyword)
        {
            Module1.gcedInitGet(0, keywords);
            return Module1.gcedGetKword($"{message.TrimStart('\n')} [{keywords.Replace(' ', '/')}]: ", out keyword);
        }

        // LINE: 始点、次の点…（Enter で終わり）
        private static void Line()
        {
            if (!GetPoint("\n始点を指定", null, out Point3d previous))
                return;
            while (GetPoint("\n次の点を指定", previous, out Point3d next))
            {
                Append(new Line(previous, next));
                previous = next;
            }
        }

        // ARC: 始点、2 点目、終点を通る円弧
        private static void Arc()
        {
            if (!GetPoint("\n円弧の始点を指定", null, out Point3d p1) || !GetPoint("\n円弧の 2 点目を指定", p1, out Point3d p2) || !GetPoint("\n円弧の終点を指定", p2, out Point3d p3))
                return;
            double d = 2 * (p1.X * (p2.Y - p3.Y) + p2.X * (p3.Y - p1.Y) + p3.X * (p1.Y - p2.Y));
            if (Math.Abs(d) < 1e-12)
            {
                Ed.WriteMessage("\n3 点が一直線上にあります。\n");
                return;
            }
            double s1 = p1.X * p1.X + p1.Y * p1.Y, s2 = p2.X * p2.X + p2.Y * p2.Y, s3 = p3.X * p3.X + p3.Y * p3.Y;
            var center = new Point3d((s1 * (p2.Y - p3.Y) + s2 * (p3.Y - p1.Y) + s3 * (p1.Y - p2.Y)) / d, (s1 * (p3.X - p2.X) + s2 * (p1.X - p3.X) + s3 * (p2.X - p1.X)) / d, 0);
            double a1 = Math.Atan2(p1.Y - center.Y, p1.X - center.X), a3 = Math.Atan2(p3.Y - center.Y, p3.X - center.X);
            // 3 点が反時計回りなら始点から終点へ、時計回りなら終点から始点へ
            bool ccw = d > 0;
            Append(new Arc(center, center.DistanceTo(p1), ccw ? a1 : a3, ccw ? a3 : a1));
        }

        // CIRCLE: 中心、半径
        private static void Circle()
        {
            if (!GetPoint("\n円の中心を指定", null, out Point3d center))
                return;
            var options = new PromptDoubleOptions("\n半径を指定") { AllowZero = false, AllowNegative = false };
            PromptDoubleResult radius = Ed.GetDouble(options);
            if (radius.Status == PromptStatus.OK)
                Append(new Circle(center, Vector3d.ZAxis, radius.Value));
        }

        // INSERT: ブロック名、挿入点、属性 TAG=値…（Enter で終わり）。無いブロックは空の定義を作る
        private static void Insert()
        {
            PromptResult name = Ed.GetString("\nブロック名を入力");
            if (name.Status != PromptStatus.OK || name.StringResult == "" || !GetPoint("\n挿入点を指定", null, out Point3d position))
                return;
            var attributes = new List<KeyValuePair<string, string>>();
            while (true)
            {
                PromptResult attribute = Ed.GetString(new PromptStringOptions("\n属性 TAG=値 を入力") { AllowSpaces = true });
                if (attribute.Status != PromptStatus.OK || attribute.StringResult == "")
                    break;
                int eq = attribute.StringResult.IndexOf('=');
                if (eq > 0)
                    attributes.Add(new KeyValuePair<string, string>(attribute.StringResult.Substring(0, eq).Trim().ToUpperInvariant(), attribute.StringResult.Substring(eq + 1).Trim()));
            }
            Database db = Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                ObjectId blockId;
                if (table.Has(name.StringResult))
                    blockId = table[name.StringResult];
                else
                {
                    var definition = new BlockTableRecord { Name = name.StringResult };
                    blockId = table.Add(definition);
                    tr.AddNewlyCreatedDBObject(definition, true);
                }
                var reference = new BlockReference(position, blockId);
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                space.AppendEntity(reference);
                tr.AddNewlyCreatedDBObject(reference, true);
                foreach (var attribute in attributes)
                {
                    var ar = new AttributeReference { Tag = attribute.Key, TextString = attribute.Value, Position = position, Height = 2.5 };
                    reference.AttributeCollection.AppendAttribute(ar);
                    tr.AddNewlyCreatedDBObject(ar, true);
                }
                tr.Commit();
            }
        }

        // -HATCH: [プロパティ(P)/オブジェクト選択(S)]、Enter でハッチングを作る
        private static void Hatch()
        {
            string pattern = "ANSI31";
            var boundary = new ObjectIdCollection();
            while (true)
            {
                int rc = GetKeyword("\nオプションを選択", "Properties Select", out string option);
                if (rc == Module1.RTCAN)
                    return;
                if (rc != Module1.RTNORM)
                    break;
                if (option == "Properties")
                {
                    if (GetKeyword("\nパターン名を入力", "Solid User", out string name) == Module1.RTNORM)
                        pattern = name == "Solid" ? "SOLID" : "_USER";
                }
                else
                {
                    PromptSelectionResult selection = Ed.GetSelection();
                    if (selection.Status == PromptStatus.OK)
                        foreach (ObjectId id in selection.Value.GetObjectIds())
                            boundary.Add(id);
                }
            }
            if (boundary.Count == 0)
            {
                Ed.WriteMessage("\n境界が選択されていません。\n");
                return;
            }
            var hatch = new NordaRia.DatabaseServices.Hatch();
            hatch.SetHatchPattern(HatchPatternType.PreDefined, pattern);
            Append(hatch);
            Database db = Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                tr.GetObject(hatch.ObjectId, OpenMode.ForWrite);
                hatch.Associative = true;
                hatch.AppendLoop(HatchLoopTypes.Outermost, boundary);
                hatch.EvaluateHatch(true);
                tr.Commit();
            }
        }

        // GMPOWEREDIT: ダブルクリック。点の図形を先に選び、コマンド GmPowerEdit で文書をロックする（拒否されればそこで終わり）
        private static unsafe void PowerEdit()
        {
            if (!GetPoint("\nダブルクリックする点を指定", null, out Point3d at))
                return;
            double* pt = stackalloc double[3] { at.X, at.Y, at.Z };
            Module1.NotifyApplication(r => Module1.OnBeginDoubleClick((CApplicationReactorImpl*)r, (OdGePoint3d*)pt));
            ObjectId id = Module1.PickEntity(at);
            if (id.IsNull)
            {
                Ed.WriteMessage("\n図形が見つかりません。\n");
                return;
            }
            Module1.gcedSSSetFirst(Doc.GetImpObj(), new List<KeyValuePair<ObjectId, Point3d?>> { new KeyValuePair<ObjectId, Point3d?>(id, at) });
            try
            {
                using (Doc.LockDocument(DocumentLockMode.Write, "GmPowerEdit", "GmPowerEdit", false))
                {
                    Ed.WriteMessage("\n編集できるプロパティはありません。\n");
                }
            }
            catch (NordaRia.Runtime.Exception)
            {
                // 文書のロックが拒否された: 編集はプラグインに任された
            }
        }

        // LIST: 図面の画層と図形（色、形、XData）を書き出す
        private static void List()
        {
            Database db = Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                foreach (ObjectId layerId in layers)
                {
                    var layer = (LayerTableRecord)tr.GetObject(layerId, OpenMode.ForRead);
                    Ed.WriteMessage($"LAYER {layer.Name} Color={layer.Color}{(layer.IsOff ? " Off" : "")}\n");
                }
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in space)
                {
                    var ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    Ed.WriteMessage($"{ent.GetType().Name.ToUpperInvariant()} Handle={ent.Handle} Layer={ent.Layer} Color={ent.Color} Linetype={ent.Linetype} LineWeight={ent.LineWeight}\n");
                    Ed.WriteMessage("  " + Describe(ent, tr) + "\n");
                    using (ResultBuffer xdata = ent.XData)
                    {
                        if (xdata != null)
                            Ed.WriteMessage("  XData: " + string.Join(" ", xdata.AsArray().Select(tv => $"({tv.TypeCode} {Text(tv.Value)})")) + "\n");
                    }
                }
                tr.Commit();
            }
        }

        private static string Text(object value)
        {
            return value is Point3d p ? P(p) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string P(Point3d p)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.####},{1:0.####})", p.X, p.Y);
        }

        private static string Describe(Entity ent, Transaction tr)
        {
            switch (ent)
            {
                case Line line:
                    return $"from {P(line.StartPoint)} to {P(line.EndPoint)} Length={line.Length.ToString("0.####", CultureInfo.InvariantCulture)}";
                case Arc arc:
                    return string.Format(CultureInfo.InvariantCulture, "center {0} radius {1:0.####} start {2:0.####} end {3:0.####}", P(arc.Center), arc.Radius, arc.StartAngle * 180 / Math.PI, arc.EndAngle * 180 / Math.PI);
                case Circle circle:
                    return string.Format(CultureInfo.InvariantCulture, "center {0} radius {1:0.####}", P(circle.Center), circle.Radius);
                case Polyline pl:
                    return "vertices " + string.Join(" ", Enumerable.Range(0, pl.NumberOfVertices).Select(i => P(pl.GetPoint3dAt(i)))) + (pl.Closed ? " closed" : "");
                case Solid solid:
                    return "points " + string.Join(" ", Enumerable.Range(0, 4).Select(i => P(solid.GetPointAt((short)i))));
                case DBText text:
                    return $"text \"{text.TextString}\" at {P(text.Position)}";
                case Region region:
                    return string.Format(CultureInfo.InvariantCulture, "area {0:0.####}", region.Area);
                case NordaRia.DatabaseServices.Hatch hatch:
                    return $"pattern {hatch.PatternName}";
                case BlockReference reference:
                    return $"block \"{reference.Name}\" at {P(reference.Position)} " + string.Join(" ", reference.AttributeCollection.Cast<ObjectId>()
                        .Select(a => (AttributeReference)tr.GetObject(a, OpenMode.ForRead)).Select(a => $"{a.Tag}={a.TextString}"));
                default:
                    return "";
            }
        }
    }
}
