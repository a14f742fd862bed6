/*
 * Writes and reads extended data on drawing objects under three registered application names:
 * INERTIA_GROUP for a set of object handles, INERTIA_VALUE for the calculated section values and
 * INERTIA_REGION for a single region handle. The Append methods add typed values to a buffer
 * supplied by the caller; each group opens with its application name, and the first two are
 * wrapped in brace control strings. The readers fetch data by application name and pick values by
 * fixed position. The order written by the Append methods and the indices used by the readers must
 * therefore stay in step.
 */
using NordaRia.DatabaseServices;

namespace Mechcalc.Utility
{
    using System.Collections.Generic;

    /// <summary>
    /// 図心図UXData
    /// </summary>
    internal class XData
    {
        /// <summary>
        /// buffer add 図心線情報
        /// </summary>
        /// <param name="rb"></param>
        /// <param name="hds"></param>
        public static void AppendInertiaGroup(ResultBuffer rb, Handles hds)
        {
            // The resulting layout, as read back by Handles.GetBuffer, is: index 0 the application
            // name, 1 the opening brace, 2 the block, 3 the region, then the arrow handles, then
            // the closing brace.
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "INERTIA_GROUP")); //登録アプリケーション名
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
            hds.AppendBuffer(rb);
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
        }

        /// <summary>
        /// buffer add 図心計算値情報
        /// </summary>
        /// <param name="rb"></param>
        /// <param name="cvs"></param>
        public static void AppendInertiaValue(ResultBuffer rb, CalcValues cvs)
        {
            // The layout, as read back by CalcValues.GetBuffer, is: index 0 the application name,
            // 1 the opening brace, 2 the version, 3 to 11 the nine values, then the closing brace.
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "INERTIA_VALUE")); //登録アプリケーション名
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "{"));
            cvs.AppendBuffer(rb);
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
        }

        /// <summary>
        /// buffer add 図心領域情報
        /// </summary>
        /// <param name="rb"></param>
        /// <param name="regionId"></param>
        public static void AppendInertiaRegion(ResultBuffer rb, ObjectId regionId)
        {
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "INERTIA_REGION")); //登録アプリケーション名
            // This group has no braces, so the handle sits at index 1, where GetRegionHandle reads
            // it.
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataObjectHandle, regionId.Handle));
        }

        /// <summary>
        /// ハンドル取得
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Handle? GetRegionHandle(DBObject obj)
        {
            // Returns null when the object carries no data for this application; the buffer is
            // disposed on leaving the block.
            using (var rb = obj.GetXDataForApplication("INERTIA_REGION"))
            {
                if (rb == null)
                {
                    return null;
                }
                return (Handle)rb.AsArray()[1].Value;
            }
        }
        
        /// <summary>
        /// 図心線、ハンドルクラス
        /// </summary>
         public class Handles
         {
            /// <summary>
            /// Blockハンドル
            /// </summary>
            public Handle Block { get; set; }

            /// <summary>
            /// Regionハンドル
            /// </summary>
            public Handle Region { get; set; }
            /// <summary>
            /// 矢印Listハンドル
            /// </summary>
            public List<Handle> ArrowItems { get; private set; }

            /// <summary>
            /// 引数なしスタート
            /// </summary>
            public Handles()
            {
                // The list is created here so that the other constructor and GetBuffer can add to
                // it.
                ArrowItems = new List<Handle>();
            }

            /// <summary>
            /// 初期ハンドル集合
            /// </summary>
            /// <param name="regionId"></param>
            /// <param name="draw"></param>
            public Handles(ObjectId regionId, DrawInertia draw):this()
            {
                // Collects fifteen handles in a fixed order. GetBuffer reads at most fifteen back
                // in the same order, so a handle's list position identifies which drawn part it
                // belongs to.
                Block = draw.Block.Handle;
                Region = regionId.Handle;
                ArrowItems.Add(draw.S.Text.Handle);
                ArrowItems.Add(draw.S.Solid.Handle);
                ArrowItems.Add(draw.S.Line.Handle);
                ArrowItems.Add(draw.F.Text.Handle);
                ArrowItems.Add(draw.F.Solid.Handle);
                ArrowItems.Add(draw.F.Line.Handle);
                ArrowItems.Add(draw.M2E.Line.Handle);
                ArrowItems.Add(draw.M1E.Line.Handle);
                ArrowItems.Add(draw.M2S.Text.Handle);
                ArrowItems.Add(draw.M2S.Solid.Handle);
                ArrowItems.Add(draw.M2S.Line.Handle);
                ArrowItems.Add(draw.M1S.Text.Handle);
                ArrowItems.Add(draw.M1S.Solid.Handle);
                ArrowItems.Add(draw.M1S.Line.Handle);
                ArrowItems.Add(draw.Circle.Handle);
            }
            /// <summary>
            /// DxfCodeにhandle集合を付け足し
            /// </summary>
            /// <param name="rb"></param>
            public void AppendBuffer(ResultBuffer rb)
            {
                // Block and Region are written first because GetBuffer reads them at the fixed
                // indices 2 and 3.
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataObjectHandle, Block));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataObjectHandle, Region));
                ArrowItems.ForEach(a=>rb.Add(new TypedValue((int)DxfCode.ExtendedDataObjectHandle, a)));
            }

            /// <summary>
            /// DxfCodeからhandleを取得
            /// </summary>
            /// <param name="region"></param>
            /// <returns></returns>
            public bool GetBuffer(DBObject region)
            {
                using (var rb = region.GetXDataForApplication("INERTIA_GROUP"))
                {
                    if (rb == null)
                    {
                        return false;
                    }
                    var tvs = rb.AsArray();
                    // Indices 0 and 1 hold the application name and the opening brace.
                    Block = (Handle)tvs[2].Value;
                    Region = (Handle)tvs[3].Value;
                    // Reads up to fifteen handles starting at index 4 and stops at the first value
                    // of another type, normally the closing brace. Handles are appended to the
                    // existing list, so calling this on an already filled object adds a second
                    // set.
                    for (int i = 4; i < 4+15; i++)
                    {
                        if (tvs[i].TypeCode != (short) DxfCode.ExtendedDataObjectHandle)
                        {
                            break;
                        }
                        ArrowItems.Add((Handle)tvs[i].Value);
                    }
                }
                return true;
            }
            
         }
        /// <summary>
        /// 計算値保存クラス
        /// </summary>
       public class CalcValues
       {
            /// <summary>
            /// 図心計算バージョン
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// I1（中立軸Lの断面２次モーメント）
            /// </summary>
            public ValueEx I1 { get; set; }

            /// <summary>
            /// ,I2（区域内のすべての軸Lの断面２次モーメント）
            /// </summary>
            public ValueEx I2 { get; set; }

            /// <summary>
            /// ,Ieff　（有効断面２次モーメント）
            /// </summary>
            public ValueEx Ieff { get; set; }

            /// <summary>
            /// , Sc（全圧縮縁のSn最大値）
            /// </summary>
            public ValueEx Sc { get; set; }

            /// <summary>
            /// ,St（全引張縁のSn最小値）
            /// </summary>
            public ValueEx St { get; set; }

            /// <summary>
            /// ,A　（全面積）
            /// </summary>
            public ValueEx A { get; set; }

            /// <summary>
            /// ,MainAngle1（主方向）
            /// </summary>
            public ValueEx MainAngle1 { get; set; }

            /// <summary>
            /// , FAngle 
            /// </summary>
            public ValueEx FAngle { get; set; }

            /// <summary>
            /// ,TawamiAngle 
            /// </summary>
            public ValueEx TawamiAngle { get; set; }

            /// <summary>
            /// 引数なしスタート
            /// </summary>
            public CalcValues()
            {
            }

            /// <summary>
            /// 計算値保存クラス
            /// </summary>
            /// <param name="version"></param>
            /// <param name="calc"></param>
            public CalcValues(string version, Calculate calc)
            {
                // Stores the calculated ValueEx objects themselves, so their categories are kept.
                Version = version;
                I1 = calc.I1;
                I2 = calc.I2;
                Ieff = calc.Ieff;
                Sc = calc.Sc;
                St = calc.St;
                A = calc.A;
                MainAngle1 = calc.MainAngle1;
                FAngle = calc.FAngle;
                TawamiAngle = calc.TawamiAngle;
            }

            /// <summary>
            /// DxfCodeに計算値集合を付け足し
            /// </summary>
            /// <param name="rb"></param>
            public void AppendBuffer(ResultBuffer rb)
            {
                // Only the raw Value of each entry is stored; the display category is not written
                // and is assigned again when the data is read.
                rb.Add(new TypedValue((int) DxfCode.ExtendedDataAsciiString, Version));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, I1.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, I2.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, Ieff.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, Sc.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, St.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, A.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, MainAngle1.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, FAngle.Value));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, TawamiAngle.Value));
            }

            /// <summary>
            /// DxfCodeから計算値集合を取得
            /// </summary>
            /// <param name="region"></param>
            public bool GetBuffer(DBObject region)
            {
                using (var rb = region.GetXDataForApplication("INERTIA_VALUE"))
                {
                    if (rb == null)
                    {
                        return false;
                    }
                    var tvs = rb.AsArray();
                    // Starting at 1 with pre-increment makes the first read index 2, after the
                    // application name and opening brace. Each following line takes the next index
                    // in AppendBuffer order.
                    int i = 1;
                    Version = (string)tvs[++i].Value;
                    I1 = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.I);
                    I2 = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.I);
                    Ieff = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.I);
                    Sc = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.ScSt);
                    St = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.ScSt);
                    A = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.Area);
                    MainAngle1 = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.Angle);
                    FAngle = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.Angle);
                    TawamiAngle = new ValueEx((double)tvs[++i].Value, Enum.ValueCategory.Angle);
                    return true;
                }
            }
        }
    }
}
