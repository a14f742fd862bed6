/*
 * Tests the host's Editor: which events each kind of prompt raises, keyword translation, selection
 * prompts, geometric selection and filters, drags and jigs, and point filters and monitors. Each
 * test registers a TEST command that hooks Editor events and then prompts. It runs a script whose
 * lines answer those prompts in order, and compares the recorded strings with the expected list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Reads the active document on each use, because every run creates its own document.
        /// </summary>
        private static Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

        /// <summary>
        /// Gives the status name when the selection is not OK, for example Error when nothing
        /// matched. Otherwise it gives the type names of the selected objects in selection order,
        /// using a transaction on the first id's database.
        /// </summary>
        private static string Names(PromptSelectionResult result)
        {
            if (result.Status != PromptStatus.OK)
                return result.Status.ToString();
            using (var tr = result.Value.GetObjectIds()[0].Database.TransactionManager.StartTransaction())
                return string.Join(" ", result.Value.GetObjectIds().Select(id => tr.GetObject(id, OpenMode.ForRead).GetType().Name));
        }

        /// <summary>
        /// Takes x,y pairs at z=0, so Points(1,2,3,4) gives (1,2,0) and (3,4,0).
        /// </summary>
        private static Point3dCollection Points(params double[] xy)
        {
            var points = new Point3dCollection();
            for (int i = 0; i < xy.Length; i += 2)
                points.Add(new Point3d(xy[i], xy[i + 1], 0));
            return points;
        }

        [Fact]
        public void EachPromptFiresItsOwnKindsEvents()
        {
            var seen = new List<string>();
            ObjectId inBlock = ObjectId.Null;
            Module1.gcedAddCommand("TEST", "KINDS", () =>
            {
                // 半径 5 の円だけのブロック B を 100,0 に挿入する
                Database db = Ed.Document.Database;
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var block = new BlockTableRecord { Name = "B" };
                    ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(block);
                    tr.AddNewlyCreatedDBObject(block, true);
                    var circle = new Circle(Point3d.Origin, Vector3d.ZAxis, 5);
                    block.AppendEntity(circle);
                    tr.AddNewlyCreatedDBObject(circle, true);
                    inBlock = circle.ObjectId;
                    var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    var reference = new BlockReference(new Point3d(100, 0, 0), block.ObjectId);
                    space.AppendEntity(reference);
                    tr.AddNewlyCreatedDBObject(reference, true);
                    tr.Commit();
                }
                // Point and double handlers are hooked but no prompt below asks for those kinds,
                // and the expected list has no entry for them, so each prompt raises only its own
                // kind's events.
                Ed.PromptingForPoint += (s, e) => seen.Add("point");
                Ed.PromptingForDouble += (s, e) => seen.Add("double");
                Ed.PromptingForCorner += (s, e) => seen.Add("corner from " + e.Options.BasePoint.X);
                Ed.PromptedForCorner += (s, e) => seen.Add("corner " + e.Result.Value.X);
                Ed.PromptedForDistance += (s, e) => seen.Add("distance " + e.Result.Value);
                Ed.PromptedForAngle += (s, e) => seen.Add("angle " + e.Result.Value.ToString("0.0000"));
                Ed.PromptingForEntity += (s, e) => seen.Add("entity");
                Ed.PromptForEntityEnding += (s, e) => seen.Add("ending " + e.Result.PickedPoint.X);
                Ed.PromptingForNestedEntity += (s, e) => seen.Add("nesting");
                Ed.PromptedForNestedEntity += (s, e) => seen.Add("nested " + (e.Result.ObjectId == inBlock) + " " + e.Result.GetContainers().Length + " " + e.Result.Transform[0, 3]);
                // Answers in order: 4,5 for the corner from base 1,1, and 2.5 for the distance. 90
                // is recorded as 1.5708, in radians. 1,0 picks the line from 0,0 to 10,0. 96,0
                // picks the circle inside B, whose result carries one container and a transform
                // with x translation 100, the insertion point.
                Ed.GetCorner("\n角", new Point3d(1, 1, 0));
                Ed.GetDistance("\n距離");
                Ed.GetAngle("\n角度");
                Ed.GetEntity("\n図形");
                Ed.GetNestedEntity("\n入れ子");
            });
            HostRun.Run("LINE\n0,0\n10,0\n\nKINDS\n4,5\n2.5\n90\n1,0\n96,0\n", out _);
            Assert.Equal(new[] { "corner from 1", "corner 4", "distance 2.5", "angle 1.5708", "entity", "ending 1", "nesting", "nested True 1 100" }, seen);
        }

        [Fact]
        public void TypedLocalKeywordGivesTheGlobalName()
        {
            var answers = new List<string>();
            Module1.gcedAddCommand("TEST", "IRO", () =>
            {
                var options = new PromptKeywordOptions("\n色");
                // The first argument is the global name and the second the local one. The prompt
                // shows the local names, typing aka gives Red, and _red with an underscore prefix
                // gives the global name directly.
                options.Keywords.Add("Red", "Aka");
                options.Keywords.Add("Blue", "Ao");
                for (int i = 0; i < 3; i++)
                    answers.Add(Ed.GetKeywords(options).StringResult);
            });
            HostRun.Run("IRO\naka\nao\n_red\n", out string output);
            Assert.Equal(new[] { "Red", "Blue", "Red" }, answers);
            Assert.Contains("色 [Aka/Ao]: ", output);
        }

        [Fact]
        public void SelectionFiresItsEventsEndsAfterOnePickWhenSingleAndHandsOnTypedText()
        {
            var seen = new List<string>();
            Module1.gcedAddCommand("TEST", "PICK", () =>
            {
                Ed.PromptingForSelection += (s, e) => seen.Add("prompting " + e.Options.Keywords.Count);
                Ed.SelectionAdded += (s, e) => seen.Add("added " + e.AddedObjects.Count + "/" + e.Selection.Count);
                Ed.PromptForSelectionEnding += (s, e) => seen.Add("ending " + e.Selection.Count);
                Ed.PromptedForSelection += (s, e) => seen.Add("prompted " + e.Result.Status);
                // SingleOnly ends after the pick at 5,0 on the line, with no blank answer needed,
                // so "ending 1" and "prompted OK" follow the one add.
                seen.Add("single " + Names(Ed.GetSelection(new PromptSelectionOptions { SingleOnly = true })));
                var options = new PromptSelectionOptions();
                options.Keywords.Add("Last", "Saigo");
                // The typed sai matches the local Saigo keyword, and this handler adds the circle
                // that the window from 45 to 46 crosses at its left edge, giving added 1/1. xyz
                // goes to UnknownInput, and 5,0 then adds the line as 1/2.
                options.KeywordInput += (s, e) => e.AddObjects(new[] { Ed.SelectCrossingWindow(new Point3d(45, -1, 0), new Point3d(46, 1, 0)).Value.GetObjectIds()[0] });
                options.UnknownInput += (s, e) => seen.Add("unknown " + e.Input);
                seen.Add("typed " + Names(Ed.GetSelection(options)));
            });
            HostRun.Run("LINE\n0,0\n10,0\n\nCIRCLE\n50,0\n5\nPICK\n5,0\nsai\nxyz\n5,0\n\n", out _);
            Assert.Equal(new[] { "prompting 0", "added 1/1", "ending 1", "prompted OK", "single Line",
                "prompting 1", "added 1/1", "unknown xyz", "added 1/2", "ending 2", "prompted OK", "typed Circle Line" }, seen);
        }

        [Fact]
        public void SelectionByGeometryFollowsTheCurvesAndSkipsEntitiesWithoutExtents()
        {
            var results = new List<string>();
            Module1.gcedAddCommand("TEST", "GEO", () =>
            {
                // The line runs y=x+20, so in x 15..20 it lies at y 35..40, above this window. Its
                // extents overlap the window, yet the result is Error, so the test follows the
                // curve, not its box.
                results.Add(Names(Ed.SelectCrossingWindow(new Point3d(15, 20, 0), new Point3d(20, 25, 0))));
                // The triangle contains the whole circle centred at 60,30 with radius 10, so the
                // window polygon takes only the circle.
                results.Add(Names(Ed.SelectWindowPolygon(Points(60, 54, 39.2, 18, 80.8, 18))));
                results.Add(Names(Ed.SelectCrossingPolygon(Points(40, 29, 80, 29, 80, 31, 40, 31))));
                // The fence ends within the circle's box corner near 70,40, but its midpoint
                // 69.5,39.5 is about 13.4 from the centre, so it misses the circle.
                results.Add(Names(Ed.SelectFence(Points(67, 42, 72, 37))));
                // The window lies inside the arc's circle (through 100,0, 110,10 and 120,0, so
                // centre 110,0 and radius 10), at most about 4.5 from the centre, so it never
                // reaches the arc.
                results.Add(Names(Ed.SelectCrossingWindow(new Point3d(108, 2, 0), new Point3d(112, 4, 0))));
                // The first segment crosses the line at 10,30 and the last crosses the arc's top
                // at 110,10. The middle one passes about 14.7 from the circle's centre, and
                // nothing picks the reference at 30,30.
                results.Add(Names(Ed.SelectFence(Points(10, 35, 10, 25, 110, 5, 110, 15))));
            });
            HostRun.Run("LINE\n0,20\n20,40\n\nCIRCLE\n60,30\n10\nARC\n100,0\n110,10\n120,0\nINSERT\nEMPTY\n30,30\n\nGEO\n", out _);
            Assert.Equal(new[] { "Error", "Circle", "Circle", "Error", "Error", "Line Arc" }, results);
        }

        [Fact]
        public void SelectionFilterMatchesWildcardsGroupsAndTheEntitysValues()
        {
            var results = new List<string>();
            Module1.gcedAddCommand("TEST", "FLT", () =>
            {
                Database db = Ed.Document.Database;
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var layer = new LayerTableRecord { Name = "Other1" };
                    ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(layer);
                    tr.AddNewlyCreatedDBObject(layer, true);
                    foreach (ObjectId id in (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead))
                    {
                        var ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                        if (ent is Arc)
                            ent.Layer = "Other1";
                        if (ent is Circle)
                            ent.ColorIndex = 1;
                    }
                    tr.Commit();
                }
                // Expected per filter: the layer wildcard matches Other1 case-insensitively. @@@
                // fits the three letters of ARC and C[~X]RCLE fits CIRCLE, but not LINE. Colour 1
                // is the circle. NOT(OR) excludes the circle and Other1 (Oth, two letters, a
                // digit), leaving the line. XOR keeps the circle (type only) and the arc (layer
                // only).
                foreach (TypedValue[] filter in new[]
                {
                    new[] { new TypedValue(8, "oth*") },
                    new[] { new TypedValue(0, "@@@,C[~X]RCLE") },
                    new[] { new TypedValue(62, (short)1) },
                    new[] { new TypedValue(-4, "<NOT"), new TypedValue(-4, "<OR"), new TypedValue(62, (short)1), new TypedValue(8, "Oth??#"), new TypedValue(-4, "OR>"), new TypedValue(-4, "NOT>") },
                    new[] { new TypedValue(-4, "<XOR"), new TypedValue(0, "CIRCLE"), new TypedValue(8, "~0"), new TypedValue(-4, "XOR>") },
                })
                    results.Add(Names(Ed.SelectCrossingWindow(new Point3d(-100, -100, 0), new Point3d(200, 200, 0), new SelectionFilter(filter))));
            });
            HostRun.Run("LINE\n0,20\n20,40\n\nCIRCLE\n60,30\n10\nARC\n100,0\n110,10\n120,0\nFLT\n", out _);
            Assert.Equal(new[] { "Arc", "Circle Arc", "Circle", "Line", "Circle Arc" }, results);
        }

        /// <summary>
        /// Records whether the editor reports dragging while sampling, and which sampled X each
        /// draw sees.
        /// </summary>
        private sealed class PointJig : DrawJig
        {
            private readonly List<string> mSeen;
            private Point3d mAt;

            internal PointJig(List<string> seen)
            {
                mSeen = seen;
            }

            protected internal override SamplerStatus Sampler(JigPrompts prompts)
            {
                mAt = prompts.AcquirePoint("\n点").Value;
                mSeen.Add("sample " + Ed.IsDragging);
                return SamplerStatus.OK;
            }

            protected internal override bool WorldDraw(WorldDraw draw)
            {
                mSeen.Add("draw " + mAt.X + " " + (draw != null));
                return true;
            }
        }

        [Fact]
        public void DragsRaiseTheirEventsWhileDraggingAndDrawJigsDraw()
        {
            var seen = new List<string>();
            Module1.gcedAddCommand("TEST", "DRAG", () =>
            {
                Ed.Dragging += (s, e) => seen.Add("dragging " + Ed.IsDragging);
                Ed.DraggingEnded += (s, e) => seen.Add("ended " + e.Status + " " + e.PickPoint.X + " " + e.Offset.X);
                // LINE given one point and then Enter leaves 1,0 as the last point, so this drag
                // ends at 4 with offset 3 (4-1). The jig then ends at 9 with offset 5 (9-4),
                // measured from the previous pick.
                Ed.Drag(SelectionSet.FromObjectIds(new ObjectId[0]), "\n移動先", (Point3d p, ref Matrix3d m) =>
                {
                    seen.Add("callback " + p.X + " " + Ed.IsDragging);
                    return SamplerStatus.OK;
                });
                Ed.Drag(new PointJig(seen));
                // Once both drags have ended, IsDragging is back to false.
                seen.Add("after " + Ed.IsDragging);
            });
            HostRun.Run("LINE\n1,0\n\nDRAG\n4,0\n9,0\n", out _);
            Assert.Equal(new[] { "dragging True", "callback 4 True", "ended OK 4 3", "dragging True", "sample True", "draw 9 True", "ended OK 9 5", "after False" }, seen);
        }

        private sealed class LineJig : EntityJig
        {
            internal LineJig(Line line) : base(line)
            {
            }
        }

        // ネイティブのジグは渡した図形を持つ
        [Fact]
        public unsafe void AnEntityJigsNativeJigHoldsItsEntity()
        {
            var line = new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0));
            var jig = new LineJig(line);
            Assert.Same(line, Module1.EntityRootGetTarget((EntityRoot*)((byte*)jig.GetImpObj() + 12)));
        }

        // 入れ物の無い選択の詳細も文字列になる
        [Fact]
        public void SelectionDetailsWithoutContainersFormatTheirTransform()
        {
            var details = new SelectionDetails();
            Assert.Equal("(" + details.Transform + ")", details.ToString());
        }

        [Fact]
        public void PointFiltersReplaceTypedPointsBeforeTheMonitorsSeeThem()
        {
            var seen = new List<string>();
            Module1.gcedAddCommand("TEST", "SNAP", () =>
            {
                // Rounds X to the nearest 10 and drops Y, so the answer 12,3 becomes 10. The
                // monitor sees raw 12 and computed 10. After the filter is removed, 17 passes
                // unchanged, and after the monitor is removed, nothing more is recorded but the
                // point.
                PointFilterEventHandler filter = (s, e) => e.Result.NewPoint = new Point3d(Math.Round(e.Context.RawPoint.X / 10) * 10, 0, 0);
                PointMonitorEventHandler monitor = (s, e) => seen.Add("monitor " + e.Context.RawPoint.X + " " + e.Context.ComputedPoint.X);
                Ed.PointFilter += filter;
                Ed.PointMonitor += monitor;
                seen.Add("point " + Ed.GetPoint("\n点").Value.X);
                Ed.PointFilter -= filter;
                seen.Add("point " + Ed.GetPoint("\n点").Value.X);
                Ed.PointMonitor -= monitor;
                seen.Add("point " + Ed.GetPoint("\n点").Value.X);
            });
            HostRun.Run("SNAP\n12,3\n17,0\n17,0\n", out _);
            Assert.Equal(new[] { "monitor 12 10", "point 10", "monitor 17 17", "point 17", "point 17" }, seen);
        }
    }
}
