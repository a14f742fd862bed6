/*
 * Finds the closed area around a picked point and turns it into one region, which it can then
 * hatch, erase or break back into lines, arcs and circles. Search runs the command-line boundary
 * command with configured layers switched off and all model-space text hidden, and restores both
 * afterwards. The ObjectAppended handler, attached in the constructor and detached in Dispose,
 * collects the ids of regions and hatches created while commands run. Of the captured regions the
 * largest is kept, and the others are united and subtracted from it to give RegionId. Hatching,
 * Erase and Explode all work on RegionId, so Search must succeed first.
 */
using Grx = NordaRia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Mechcalc.Dwg;

namespace Mechcalc.Utility
{
    internal class RegionEx : IDisposable
    {
        /// <summary>
        /// Document whose database is watched for new objects and whose editor runs the boundary
        /// command.
        /// </summary>
        private readonly Grx::ApplicationServices.Document _doc;

        /// <summary>
        /// Ids of regions appended to the database since the last Clear in Search; after the
        /// boundary command these are the command's output.
        /// </summary>
        private List<Grx::DatabaseServices.ObjectId> _regionIds = new List<Grx::DatabaseServices.ObjectId>();
        /// <summary>
        /// Ids of hatches appended since the last Clear in Hatching; the first one becomes HatchId.
        /// </summary>
        private List<Grx::DatabaseServices.ObjectId> _hatchIds = new List<Grx::DatabaseServices.ObjectId>();

        /// <summary>
        /// Hatching sets HatchId only when gcedCmd returns this value.
        /// </summary>
        private const int RTNORM = 5100;

        public RegionEx(Grx::ApplicationServices.Document doc)
        {
            _doc = doc;
            // The subscription keeps this instance attached to the database until Dispose removes
            // it, so every instance must be disposed.
            _doc.Database.ObjectAppended += DbOnObjectAppended;
        }

        public void Dispose()
        {
            _doc.Database.ObjectAppended -= DbOnObjectAppended;
        }

        /// <summary>
        /// Records every Region and Hatch appended to the database, whoever creates it, so the
        /// lists are cleared just before each command to keep only that command's output.
        /// </summary>
        private void DbOnObjectAppended(object sender, Grx::DatabaseServices.ObjectEventArgs e)
        {
            if (e.DBObject is Grx::DatabaseServices.Region)
                _regionIds.Add(e.DBObject.ObjectId);
            if (e.DBObject is Grx::DatabaseServices.Hatch)
                _hatchIds.Add(e.DBObject.ObjectId);
        }

        /// <summary>
        /// Final region set by Search; read by Erase, Hatching and GetSubRegion, and set back to
        /// Null by Erase.
        /// </summary>
        public Grx::DatabaseServices.ObjectId RegionId { set; get; }

        /// <summary>
        /// Hatch created by Hatching; set back to Null by EraseHatching.
        /// </summary>
        public Grx::DatabaseServices.ObjectId HatchId { set; get; }

        /// <summary>
        /// Native command entry point; it takes the unmanaged result-buffer list that Hatching
        /// builds.
        /// </summary>
        [DllImport("gcap.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int gcedCmd(IntPtr vlist);


        /// <summary>
        /// Unites every region in the collection into the first one, so regions[0] ends up holding
        /// the combined area; at least one id is required.
        /// </summary>
        private void UniteRegions(Grx::DatabaseServices.Database db, Grx::DatabaseServices.ObjectIdCollection regions)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                using (var rgn = (Grx::DatabaseServices.Region)tr.GetObject(regions[0], Grx::DatabaseServices.OpenMode.ForWrite))
                {
                    for (int t = 1; t < regions.Count; t++)
                    {
                        using (var rgn2 = (Grx::DatabaseServices.Region)tr.GetObject(regions[t], Grx::DatabaseServices.OpenMode.ForWrite))
                        {
                            rgn.BooleanOperation(Grx::DatabaseServices.BooleanOperationType.BoolUnite, rgn2);
                            // The merged operand is erased so that only the combined region stays
                            // in the drawing.
                            rgn2.Erase();
                        }
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Returns false when the boundary command made no region; otherwise leaves the subtracted
        /// result in RegionId and returns true.
        /// </summary>
        public bool Search(Grx::Geometry.Point3d selectPos)
        {
            var db = _doc.Database;
            var ed = _doc.Editor;

            // These dictionaries hold the original layer IsOff and text Visible states so the
            // finally block can put each one back.
            var layerAndIsVisible = new Dictionary<Grx::DatabaseServices.ObjectId, bool>();
            var entAndIsVisible = new Dictionary<Grx::DatabaseServices.ObjectId, bool>();
            try
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    using (var table = (Grx::DatabaseServices.LayerTable)tr.GetObject(db.LayerTableId, Grx::DatabaseServices.OpenMode.ForRead))
                    {
                        var iniData = new CalcIni();
                        // Layer names from CalcIni are matched case-insensitively under the
                        // current culture.
                        var sampleLayers = iniData.DisableLayers;
                        foreach (var layerId in table)
                        {
                            using (var acDbLayerRecord = (Grx::DatabaseServices.LayerTableRecord)tr.GetObject(layerId, Grx::DatabaseServices.OpenMode.ForWrite))
                            {
                                if (sampleLayers.Any(a => a.Equals(acDbLayerRecord.Name, StringComparison.CurrentCultureIgnoreCase)))
                                {
                                    // The current IsOff value is stored before the layer is forced
                                    // off, so a layer that was already off stays off after the
                                    // restore.
                                    layerAndIsVisible.Add(layerId, acDbLayerRecord.IsOff);
                                    acDbLayerRecord.IsOff = true;
                                }
                            }
                        }

                    }

                    using (var table = (Grx::DatabaseServices.BlockTable)tr.GetObject(db.BlockTableId, Grx::DatabaseServices.OpenMode.ForRead))
                    {
                        using (var space = (Grx::DatabaseServices.BlockTableRecord)tr.GetObject(table[Grx::DatabaseServices.BlockTableRecord.ModelSpace], Grx::DatabaseServices.OpenMode.ForRead))
                        {
                            foreach (var entId in space)
                            {
                                using (var ent = tr.GetObject(entId, Grx::DatabaseServices.OpenMode.ForRead))
                                {
                                    if (ent is Grx::DatabaseServices.DBText || ent is Grx::DatabaseServices.MText)
                                    {
                                        // Reopened for write with forceOpenOnLockedLayer set, so
                                        // text on locked layers can be hidden too.
                                        var ent2 = (Grx::DatabaseServices.Entity)tr.GetObject(entId, Grx::DatabaseServices.OpenMode.ForWrite, false, true);
                                        entAndIsVisible.Add(entId, ent2.Visible);
                                        ent2.Visible = false;
                                    }
                                }
                            }
                        }
                    }
                    // The commit has to come before the command so the hidden layers and text are
                    // already out of the way when the boundary is traced.
                    tr.Commit();
                }

                // Cleared just before the command so that only regions created by the boundary run
                // are counted.
                _regionIds.Clear();
                // Runs the command-line boundary command, sets its object type to region and picks
                // the point; the point is written with invariant formatting, so (10.5, 3) becomes
                // "10.5,3" in any culture, and Z is dropped.
                ed.Command("-boundary", "a", "o", "r", "", FormattableString.Invariant($"{selectPos.X},{selectPos.Y}"), "");

                // Removes any id that was reported more than once.
                _regionIds = _regionIds.Distinct().ToList();
            }
            finally
            {
                // Runs even if the command throws, so the layers and text are always restored.
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    foreach (var row in layerAndIsVisible)
                    {
                        using (var rec = (Grx::DatabaseServices.LayerTableRecord)tr.GetObject(row.Key, Grx::DatabaseServices.OpenMode.ForWrite))
                            rec.IsOff = row.Value;
                    }

                    foreach (var row in entAndIsVisible)
                    {
                        using (var ent = (Grx::DatabaseServices.Entity)tr.GetObject(row.Key, Grx::DatabaseServices.OpenMode.ForWrite, false, true))
                            ent.Visible = row.Value;
                    }
                    tr.Commit();
                }
            }

            if (_regionIds.Count == 0)
                return false;

            Grx::DatabaseServices.ObjectId resultId;
            var outerRegionIds = new Grx::DatabaseServices.ObjectIdCollection();
            // A single region is the result as it is; with several, the largest by area becomes
            // the result and every smaller one goes into outerRegionIds.
            if (_regionIds.Count == 1)
            {
                resultId = _regionIds[0];
            }
            else
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var ats = new List<System.Tuple<double, Grx::DatabaseServices.ObjectId>>();
                    foreach (var regId in _regionIds)
                    {
                        using (var reg = (Grx::DatabaseServices.Region)tr.GetObject(regId, Grx::DatabaseServices.OpenMode.ForRead))
                        {
                            ats.Add(new Tuple<double, Grx::DatabaseServices.ObjectId>(reg.Area, regId));
                        }
                    }
                    // Example: areas 100, 20 and 5 give resultId = the 100 region and
                    // outerRegionIds = [20, 5]; regions with equal area keep their capture order.
                    var atsOrderByDescending = ats.OrderByDescending(a => a.Item1).ToList();
                    resultId = atsOrderByDescending[0].Item2;
                    for (int i = 1; i < atsOrderByDescending.Count(); i++)
                    {
                        outerRegionIds.Add(atsOrderByDescending[i].Item2);
                    }
                }
            }


            var innerRegionId = Grx::DatabaseServices.ObjectId.Null;
            // Two or more smaller regions are first united into outerRegionIds[0], the largest of
            // them, so one subtraction removes them all.
            if (outerRegionIds.Count > 0)
            {
                if (outerRegionIds.Count > 1)
                {
                    UniteRegions(db, outerRegionIds);
                    Logger.Log.Debug("内側リージョン結合OK");
                }
                innerRegionId = outerRegionIds[0];
            }


            using (var tr = db.TransactionManager.StartTransaction())
            {
                // The result region is edited in place and keeps its ObjectId, which is stored as
                // RegionId.
                using (var rgn = (Grx::DatabaseServices.Region)tr.GetObject(resultId, Grx::DatabaseServices.OpenMode.ForWrite))
                {
                    if (innerRegionId.IsValid)
                    {
                        using (var rgn2 = (Grx::DatabaseServices.Region)tr.GetObject(innerRegionId, Grx::DatabaseServices.OpenMode.ForWrite))
                        {
                            rgn.BooleanOperation(Grx::DatabaseServices.BooleanOperationType.BoolSubtract, rgn2);
                            // The subtracted region is erased so that only the holed result
                            // remains in the drawing.
                            rgn2.Erase();
                        }
                        Logger.Log.Debug("外側－内側リージョンOK");
                    }
                    // Region-type properties are applied to the final region before the commit.
                    var prop = new Property(Mechcalc.Enum.PropertyType.Region);
                    prop.SetProperty(rgn);
                    this.RegionId = rgn.ObjectId;
                    tr.Commit();
                }
            }

            return true;

        }

        /// <summary>
        /// Erases the region from Search and clears RegionId; does nothing if RegionId is not
        /// valid.
        /// </summary>
        public void Erase()
        {
            var db = _doc.Database;
            if (RegionId.IsValid)
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    using (var ent = tr.GetObject(RegionId, Grx::DatabaseServices.OpenMode.ForWrite))
                    {
                        ent.Erase();
                        tr.Commit();
                    }
                }
                RegionId = Grx::DatabaseServices.ObjectId.Null;
            }
        }

        /// <summary>
        /// Hatches RegionId by sending gcedCmd a token list: the hatch command and its option
        /// entries, RegionId as the selected object, then two empty entries to end the selection
        /// and the command.
        /// </summary>
        public void Hatching()
        {
            using (var resultBuffer = new Grx::DatabaseServices.ResultBuffer())
            {
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.Text, "-hatch"));
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.Text, "p"));
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.Text, "s"));
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.Text, "s"));
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.ObjectId, RegionId));
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.Text, ""));
                resultBuffer.Add(new Grx::DatabaseServices.TypedValue((int)Grx::Runtime.LispDataType.Text, ""));

                // Cleared so the handler captures only the hatch this command creates.
                _hatchIds.Clear();
                var result = gcedCmd(resultBuffer.ResbufObject);
                if (result == RTNORM)
                {
                    // First throws if the command returned the success code without appending a
                    // hatch.
                    HatchId = _hatchIds.First();
                }
            }

            // Logged whatever gcedCmd returned.
            Logger.Log.Debug("ハッチングOK");
        }

        /// <summary>
        /// Erases the hatch from Hatching if HatchId is valid, and clears HatchId in every case.
        /// </summary>
        public void EraseHatching()
        {
            var db = _doc.Database;
            if (HatchId.IsValid)
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    using (var ent = tr.GetObject(HatchId, Grx::DatabaseServices.OpenMode.ForWrite))
                    {
                        ent.Erase();
                        tr.Commit();
                    }
                }
            }
            HatchId = Grx::DatabaseServices.ObjectId.Null;
        }

        /// <summary>
        /// リージョンを直線と円弧に分解
        /// </summary>
        public void Explode(out List<EntityEx> entityList, out Grx::DatabaseServices.Extents3d extents)
        {
            // One transaction covers building the sub-regions and exploding them, so the ids
            // GetSubRegion returns can be opened here.
            using (var tr = this._doc.Database.TransactionManager.StartTransaction())
            {
                var subRegions = GetSubRegion(tr);

                // Keeps the running largest area: when a bigger loop turns up, the previous outer
                // becomes an inner; for areas 5, 50, 3 the outer is 50 and the inners are [5, 3].
                var maxArea = 0.0;
                var outerId = Grx::DatabaseServices.ObjectId.Null;
                var innerIds = new List<Grx::DatabaseServices.ObjectId>();
                foreach (var srt in subRegions)
                {
                    if (maxArea < srt.Item2)
                    {
                        if (outerId != Grx::DatabaseServices.ObjectId.Null)
                            innerIds.Add(outerId);
                        outerId = srt.Item1;
                        maxArea = srt.Item2;
                    }
                    else
                    {
                        innerIds.Add(srt.Item1);
                    }
                }

                entityList = new List<EntityEx>();
                using (var outerRegion = (Grx::DatabaseServices.Region)tr.GetObject(outerId, Grx::DatabaseServices.OpenMode.ForRead))
                {
                    // Extents come from the outer loop alone, since the inner loops lie inside it.
                    extents = outerRegion.GeometricExtents;
                    ExplodeOuter(outerRegion, ref entityList);
                }

                // Inner loops are added after the outer loop's curves and are walked in reverse
                // order by ExplodeInner.
                foreach (var innerId in innerIds)
                {
                    using (var innerRegion = (Grx::DatabaseServices.Region)tr.GetObject(innerId, Grx::DatabaseServices.OpenMode.ForRead))
                    {
                        ExplodeInner(innerRegion, ref entityList);
                    }
                }
            }
        }

        /// <summary>
        /// Explodes RegionId into curves and groups consecutive lines and arcs into loops, making a
        /// temporary region for each loop so its area can be compared; returns the id and area of
        /// each.
        /// </summary>
        private List<ValueTuple<Grx::DatabaseServices.ObjectId, double>> GetSubRegion(Grx::DatabaseServices.Transaction tr)
        {
            var subRegionIds = new List<ValueTuple<Grx::DatabaseServices.ObjectId, double>>();
            // Model space is opened for write because CreateRegion appends the new loop regions to
            // it.
            using (var blkTable = (Grx::DatabaseServices.BlockTable)tr.GetObject(this._doc.Database.BlockTableId, Grx::DatabaseServices.OpenMode.ForRead))
            using (var blkTableRec = (Grx::DatabaseServices.BlockTableRecord)tr.GetObject(blkTable[Grx::DatabaseServices.BlockTableRecord.ModelSpace], Grx::DatabaseServices.OpenMode.ForWrite))
            {
                using (var region = (Grx::DatabaseServices.Region)tr.GetObject(this.RegionId, Grx::DatabaseServices.OpenMode.ForRead))
                {
                    using (var entCol = new Grx::DatabaseServices.DBObjectCollection())
                    {
                        region.Explode(entCol);
                        // An empty array means the current group has no curve yet, so the next
                        // line or arc joins it without a connection check.
                        var ptNearClosedLine = new Grx::Geometry.Point3d[] { };
                        var tmpEntCol = new Grx::DatabaseServices.DBObjectCollection();

                        foreach (Grx::DatabaseServices.DBObject ent in entCol)
                        {
                            if (ent is Grx::DatabaseServices.Circle circle)
                            {
                                // A circle is a loop on its own: any pending group is closed
                                // first, then the circle gets its own region and the tracking
                                // starts fresh.
                                if (tmpEntCol.Count > 0)
                                    subRegionIds.Add(CreateRegion(blkTableRec, tr, tmpEntCol));
                                subRegionIds.Add(CreateRegion(blkTableRec, tr, new Grx::DatabaseServices.DBObjectCollection() { circle }));
                                tmpEntCol = new Grx::DatabaseServices.DBObjectCollection();
                                ptNearClosedLine = new Grx::Geometry.Point3d[] { };
                                continue;
                            }

                            if (ent is Grx::DatabaseServices.Line line)
                            {
                                if (ptNearClosedLine.Length > 0)
                                {
                                    // A line that touches neither endpoint of the previous curve
                                    // starts a new loop, so the pending group is turned into a
                                    // region first; only the previous curve is compared, not the
                                    // whole group.
                                    if (!(line.StartPoint.IsEqualTo(ptNearClosedLine[0]) || line.StartPoint.IsEqualTo(ptNearClosedLine[1]) ||
                                        line.EndPoint.IsEqualTo(ptNearClosedLine[0]) || line.EndPoint.IsEqualTo(ptNearClosedLine[1])))
                                    {
                                        subRegionIds.Add(CreateRegion(blkTableRec, tr, tmpEntCol));
                                        tmpEntCol = new Grx::DatabaseServices.DBObjectCollection();
                                    }
                                }
                                tmpEntCol.Add(line);
                                ptNearClosedLine = new[] { line.StartPoint, line.EndPoint };
                                continue;
                            }

                            if (ent is Grx::DatabaseServices.Arc arc)
                            {
                                if (ptNearClosedLine.Length > 0)
                                {
                                    // The same connection test as for lines, applied to the arc's
                                    // endpoints.
                                    if (!(arc.StartPoint.IsEqualTo(ptNearClosedLine[0]) || arc.StartPoint.IsEqualTo(ptNearClosedLine[1]) ||
                                        arc.EndPoint.IsEqualTo(ptNearClosedLine[0]) || arc.EndPoint.IsEqualTo(ptNearClosedLine[1])))
                                    {
                                        subRegionIds.Add(CreateRegion(blkTableRec, tr, tmpEntCol));
                                        tmpEntCol = new Grx::DatabaseServices.DBObjectCollection();
                                    }
                                }
                                tmpEntCol.Add(arc);
                                ptNearClosedLine = new[] { arc.StartPoint, arc.EndPoint };
                                continue;
                            }

                            // Any curve other than a line, circle or arc stops the whole split
                            // with an exception.
                            throw new Exception("線分・円・円弧以外の要素が見つかったため中断");
                        }
                        // The last group has no following curve to close it, so it is turned into
                        // a region here.
                        if (tmpEntCol.Count > 0)
                            subRegionIds.Add(CreateRegion(blkTableRec, tr, tmpEntCol));
                    }
                }
            }
            return subRegionIds;
        }


        /// <summary>
        /// Builds regions from one loop's curves, keeps only the first one created, appends it to
        /// model space and registers it with the transaction, then returns its id and area.
        /// </summary>
        private ValueTuple<Grx::DatabaseServices.ObjectId, double> CreateRegion(Grx::DatabaseServices.BlockTableRecord modelSpace, Grx::DatabaseServices.Transaction tr,
            Grx::DatabaseServices.DBObjectCollection entities)
        {
            using (var regionCol = Grx.DatabaseServices.Region.CreateFromCurves(entities))
            using (var region = regionCol[0] as Grx::DatabaseServices.Region)
            {
                modelSpace.AppendEntity(region);
                tr.AddNewlyCreatedDBObject(region, true);

                return new ValueTuple<Grx::DatabaseServices.ObjectId, double>(region.Id, region.Area);
            }
        }

        /// <summary>
        /// Adds the outer loop's curves to entityList in exploded order, flagging each arc's
        /// direction from how it meets the curve before it.
        /// </summary>
        private void ExplodeOuter(Grx.DatabaseServices.Region region, ref List<EntityEx> entityList)
        {
            using (var entCol = new Grx::DatabaseServices.DBObjectCollection())
            {
                region.Explode(entCol);
                var ptNearClosedLine = new Grx::Geometry.Point3d[2];
                // The loop runs to Count inclusive, and index Count wraps to entCol[0]: pass 0
                // only records the first curve's endpoints, and the last pass adds that curve with
                // the final curve's endpoints as its neighbour, so each curve is added once.
                for (int i = 0; i <= entCol.Count; i++)
                {
                    Grx::DatabaseServices.DBObject ent = i < entCol.Count ? entCol[i] : entCol[0];
                    if (ent is Grx::DatabaseServices.Circle circle)
                    {
                        if (i > 0)
                            entityList.Add(new CircleEx(circle, false));
                        continue;
                    }

                    if (ent is Grx::DatabaseServices.Line line)
                    {
                        if (i > 0)
                            entityList.Add(new LineEx(line));
                        ptNearClosedLine = new[] { line.StartPoint, line.EndPoint };
                        continue;
                    }

                    if (ent is Grx::DatabaseServices.Arc arc)
                    {
                        if (i > 0)
                        {
                            // True when the arc's end point meets the previous curve, that is,
                            // when the loop reaches the arc at its end.
                            var isClockwise = arc.EndPoint.IsEqualTo(ptNearClosedLine[0]) || arc.EndPoint.IsEqualTo(ptNearClosedLine[1]);
                            // In a two-curve loop both arc ends touch the other curve, so the
                            // endpoint test is always true and the pairing decides instead; for
                            // line A→B then arc B→A, the arc's start matches [1] and its end
                            // matches [0], giving false.
                            if (entCol.Count == 2)
                            {
                                if (arc.StartPoint.IsEqualTo(ptNearClosedLine[1]))
                                {
                                    if (arc.EndPoint.IsEqualTo(ptNearClosedLine[0]))
                                    {
                                        isClockwise = false;
                                    }
                                }
                                if (arc.StartPoint.IsEqualTo(ptNearClosedLine[0]))
                                {
                                    if (arc.EndPoint.IsEqualTo(ptNearClosedLine[1]))
                                    {
                                        // A start-to-[0], end-to-[1] match sets false only for the
                                        // arc at index 1; at the wrap-around pass the flag stays
                                        // true.
                                        if (i < entCol.Count)
                                            isClockwise = false;
                                    }
                                }
                            }

                            entityList.Add(new ArcEx(arc, isClockwise));
                        }
                        ptNearClosedLine = new[] { arc.StartPoint, arc.EndPoint };
                    }
                }
            }
        }

        /// <summary>
        /// Adds an inner loop's curves to entityList in reverse exploded order, so inner loops are
        /// walked the opposite way to the outer loop; circles get the true flag.
        /// </summary>
        private void ExplodeInner(Grx.DatabaseServices.Region region, ref List<EntityEx> entityList)
        {
            using (var entCol = new Grx::DatabaseServices.DBObjectCollection())
            {
                region.Explode(entCol);
                var ptNearClosedLine = new Grx::Geometry.Point3d[2];
                // Starts at Count, which maps to entCol[0] and only seeds the neighbour endpoints,
                // then adds entCol[Count-1] down to entCol[0].
                for (int i = entCol.Count; i >= 0; i--)
                {
                    Grx::DatabaseServices.DBObject ent = i == entCol.Count ? entCol[0] : entCol[i];
                    if (ent is Grx::DatabaseServices.Circle circle)
                    {
                        if (i < entCol.Count)
                            entityList.Add(new CircleEx(circle, true));
                        continue;
                    }

                    if (ent is Grx::DatabaseServices.Line line)
                    {
                        if (i < entCol.Count)
                            entityList.Add(new LineEx(line));
                        ptNearClosedLine = new[] { line.StartPoint, line.EndPoint };
                        continue;
                    }

                    if (ent is Grx::DatabaseServices.Arc arc)
                    {
                        if (i < entCol.Count)
                        {
                            // Uses the same end-meets-previous test as ExplodeOuter, but along the
                            // reversed order.
                            var isClockwise = arc.EndPoint.IsEqualTo(ptNearClosedLine[0]) || arc.EndPoint.IsEqualTo(ptNearClosedLine[1]);
                            if (entCol.Count == 2)
                            {
                                if (arc.StartPoint.IsEqualTo(ptNearClosedLine[1]))
                                {
                                    if (arc.EndPoint.IsEqualTo(ptNearClosedLine[0]))
                                    {
                                        // In a two-curve loop a start-to-[1], end-to-[0] match
                                        // sets true, the reverse of the outer case.
                                        isClockwise = true;
                                    }
                                }
                                if (arc.StartPoint.IsEqualTo(ptNearClosedLine[0]))
                                {
                                    if (arc.EndPoint.IsEqualTo(ptNearClosedLine[1]))
                                    {
                                        // A start-to-[0], end-to-[1] match sets false only when
                                        // the arc is entCol[0], which is reached last.
                                        if (i == 0)
                                            isClockwise = false;
                                    }
                                }
                            }

                            entityList.Add(new ArcEx(arc, isClockwise));
                        }
                        ptNearClosedLine = new[] { arc.StartPoint, arc.EndPoint };
                    }
                }
            }
        }
    }

}
