/*
 * Computes section properties of a closed region and draws the results. A fresh run picks a point,
 * builds a region and hatch around it, asks for the load direction and draws; a cancel or error
 * after the region exists erases region and hatch again. When a double-click has set RegionHandle,
 * the region's stored XData supplies the old handles and values, the old drawing and its block
 * definitions are erased, and the region is drawn again. In both cases the region receives group,
 * value and region XData, and the drawn entities get a region back-reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Mechcalc.Dwg;
using Mechcalc.Utility;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace Mechcalc.Command
{
    /// <summary>
    /// 図心計算コマンド
    /// </summary>
    public class CmdInertia
    {
        /// <summary>
        /// 再計算する領域のハンドル（図心図のダブルクリックで設定される）
        /// </summary>
        public static Handle? RegionHandle { get; set; }

        /// <summary>荷重方向の初期値（度：下向き）</summary>
        private const double DefaultFAngle = 270.0;

        /// <summary>XDataの登録アプリケーション名</summary>
        private static readonly string[] AppNames = { "INERTIA_GROUP", "INERTIA_VALUE", "INERTIA_REGION" };

        [CommandMethod("inertia")]
        public void Inertia()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            try
            {
                if (RegionHandle.HasValue)
                {
                    Recalculate(doc, RegionHandle.Value);
                }
                else
                {
                    NewCalculate(doc);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Log.Error(ex);
                Message.ShowError(ex.Message);
            }
            finally
            {
                // Cleared in finally so only the run that follows a double-click recalculates.
                RegionHandle = null;
            }
        }

        #region 新規計算
        /// <summary>
        /// 指定点を囲む閉じた領域の断面性能を計算して作図
        /// </summary>
        private void NewCalculate(Document doc)
        {
            var ed = doc.Editor;
            var ppo = new PromptPointOptions("\n閉じた領域の内側の点を指定: ");
            var ppr = ed.GetPoint(ppo);
            if (ppr.Status != PromptStatus.OK)
            {
                return;
            }

            // The wrapper is disposed after the finally below has done any cleanup.
            using (var regionEx = new RegionEx(doc))
            {
                if (!regionEx.Search(ppr.Value))
                {
                    Message.ShowError("閉じた領域が見つかりません。");
                    return;
                }

                // Set only after DrawAndStore returns; a cancel at the angle prompt or any
                // exception leaves it false.
                var completed = false;
                try
                {
                    regionEx.Hatching();

                    List<EntityEx> entityList;
                    Extents3d extents;
                    regionEx.Explode(out entityList, out extents);

                    double fAngle;
                    if (!GetFAngle(ed, DefaultFAngle, out fAngle))
                    {
                        // Returning here still runs the finally, which erases the region and hatch
                        // because completed is false.
                        return;
                    }

                    var calc = new Calculate(entityList, extents, fAngle);
                    DrawAndStore(doc.Database, regionEx.RegionId, regionEx.HatchId, calc, extents);
                    completed = true;
                }
                finally
                {
                    // 中断・エラー時は作成した領域とハッチングを消して元に戻す
                    if (!completed)
                    {
                        regionEx.EraseHatching();
                        regionEx.Erase();
                    }
                }
            }
        }
        #endregion

        #region 再計算
        /// <summary>
        /// 保存済みの領域を再計算して作図し直す
        /// </summary>
        private void Recalculate(Document doc, Handle regionHandle)
        {
            var db = doc.Database;

            ObjectId regionId;
            // A stale or erased handle is reported and nothing else is done.
            if (!db.TryGetObjectId(regionHandle, out regionId) || regionId.IsErased)
            {
                Message.ShowError("図心計算の領域が見つかりません。");
                return;
            }

            var handles = new XData.Handles();
            var values = new XData.CalcValues();
            using (var tr = db.TransactionManager.StartTransaction())
            {
                using (var region = tr.GetObject(regionId, OpenMode.ForRead))
                {
                    // The object must be a Region with both the handle group and the value XData;
                    // otherwise the command stops before any prompt.
                    if (!(region is Region) || !handles.GetBuffer(region) || !values.GetBuffer(region))
                    {
                        Message.ShowError("図心計算の情報が見つかりません。");
                        return;
                    }
                }
                tr.Commit();
            }

            // 前回の荷重方向を初期値にして聞き直す
            double fAngle;
            if (!GetFAngle(doc.Editor, MathEx.RoundAngle(values.FAngle.Value), out fAngle))
            {
                return;
            }

            List<EntityEx> entityList;
            Extents3d extents;
            // The wrapper only points at the existing region and nothing is hatched, which is why
            // ObjectId.Null goes to DrawAndStore below.
            using (var regionEx = new RegionEx(doc) { RegionId = regionId })
            {
                regionEx.Explode(out entityList, out extents);
            }
            // The new values are computed before the old drawing is erased, so an exception in
            // Explode or Calculate leaves the old drawing in place.
            var calc = new Calculate(entityList, extents, fAngle);

            // 前回の図を消す
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // The old value block and arrows are erased, and for a block reference its
                // definition too.
                var oldIds = new List<Handle> { handles.Block };
                oldIds.AddRange(handles.ArrowItems);
                foreach (var handle in oldIds)
                {
                    ObjectId id;
                    if (!db.TryGetObjectId(handle, out id) || id.IsErased)
                    {
                        continue;
                    }
                    using (var ent = tr.GetObject(id, OpenMode.ForWrite))
                    {
                        ent.Erase();
                        var block = ent as BlockReference;
                        if (block != null)
                        {
                            EraseBlockDefinition(tr, db, block.Name);
                        }
                    }
                }
                tr.Commit();
            }

            DrawAndStore(db, regionId, ObjectId.Null, calc, extents);
        }

        /// <summary>計算値ブロックの定義を消す</summary>
        private static void EraseBlockDefinition(Transaction tr, Database db, string name)
        {
            using (var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))
            {
                // A name not in the block table is skipped.
                if (!table.Has(name))
                {
                    return;
                }
                using (var record = tr.GetObject(table[name], OpenMode.ForWrite))
                {
                    record.Erase();
                }
            }
        }
        #endregion

        #region 共通
        /// <summary>
        /// 荷重方向（度）を入力。ラジアンで返す。
        /// </summary>
        private static bool GetFAngle(Editor ed, double defaultDegree, out double fAngle)
        {
            // Assigned first because out parameters must be set; callers ignore it when false is
            // returned.
            fAngle = 0.0;
            var pdo = new PromptDoubleOptions("\n荷重方向の角度（度、X軸から反時計回り）")
            {
                AllowNone = true,
                DefaultValue = defaultDegree,
                UseDefaultValue = true,
            };
            var pdr = ed.GetDouble(pdo);
            double degree;
            // Enter alone gives None and the default; any other status, such as a cancel, returns
            // false.
            if (pdr.Status == PromptStatus.OK)
            {
                degree = pdr.Value;
            }
            else if (pdr.Status == PromptStatus.None)
            {
                degree = defaultDegree;
            }
            else
            {
                return false;
            }
            // Degrees become radians before NormalizeAngle. Example: 270 degrees is about 4.712
            // radians.
            fAngle = MathEx.NormalizeAngle(degree * Math.PI / 180.0);
            return true;
        }

        /// <summary>
        /// 作図してXDataを保存（領域：INERTIA_GROUP/INERTIA_VALUE、作図した図形：INERTIA_REGION）
        /// </summary>
        private static void DrawAndStore(Database db, ObjectId regionId, ObjectId hatchId, Calculate calc, Extents3d extents)
        {
            // The running assembly's file version is stored with the calculated values.
            var version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Registering in the same transaction lets the XData set below use these
                // application names.
                RegisterApps(tr, db);

                var draw = new DrawInertia(calc, extents);
                draw.Draw(tr, db);

                using (var region = tr.GetObject(regionId, OpenMode.ForWrite))
                using (var rb = new ResultBuffer())
                {
                    XData.AppendInertiaGroup(rb, new XData.Handles(regionId, draw));
                    XData.AppendInertiaValue(rb, new XData.CalcValues(version, calc));
                    XData.AppendInertiaRegion(rb, regionId); // 領域自身のダブルクリックでも再計算
                    region.XData = rb;
                }

                // Each drawn entity, plus the new hatch on a fresh run, gets only the region
                // back-reference; ObjectId.Null from a recalculation fails IsValid, so no hatch is
                // added then.
                var targets = new List<Entity>(draw.Entities);
                if (hatchId.IsValid)
                {
                    targets.Add((Entity)tr.GetObject(hatchId, OpenMode.ForWrite));
                }
                foreach (var ent in targets)
                {
                    using (var rb = new ResultBuffer())
                    {
                        XData.AppendInertiaRegion(rb, regionId);
                        ent.XData = rb;
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>XDataのアプリケーション名を登録</summary>
        private static void RegisterApps(Transaction tr, Database db)
        {
            // Opened for read and upgraded only when a name is missing, so a drawing that already
            // has every name is never opened for write.
            using (var table = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead))
            {
                foreach (var name in AppNames)
                {
                    if (table.Has(name))
                    {
                        continue;
                    }
                    if (!table.IsWriteEnabled)
                    {
                        table.UpgradeOpen();
                    }
                    var record = new RegAppTableRecord { Name = name };
                    table.Add(record);
                    tr.AddNewlyCreatedDBObject(record, true);
                }
            }
        }
        #endregion
    }
}
