/*
 * Draws the section-property diagram into model space from a finished Calculate result. The
 * diagram has a centroid circle, the two principal axes (each an arrow plus a plain line on the
 * opposite side), the load and deflection arrows, and a block of computed values to the right of
 * the outline. The constructor reduces the outline extents to one reference size, and every
 * length, arrow head and text height scales from it. Draw must run before Entities is read,
 * because Entities dereferences the arrow objects that Draw assigns. Every drawn entity passes
 * through Append, which styles it, adds it to its owner record and registers it with the
 * transaction.
 */
using System;
using System.Collections.Generic;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using Mechcalc.Enum;

namespace Mechcalc.Utility
{
    /// <summary>
    /// 図心図の作図（図心円、主軸線、荷重方向・たわみ方向の矢印、計算値ブロック）
    /// </summary>
    internal class DrawInertia
    {
        #region 矢印クラス
        /// <summary>
        /// 矢印（文字、矢じりの塗り潰し、線）。M1E,M2E は線のみ。
        /// </summary>
        public class Arrow
        {
            /// <summary>
            /// DrawLine fills only Line, so the M1E and M2E arrows keep Text and Solid null.
            /// </summary>
            public DBText Text { get; set; }
            public Solid Solid { get; set; }
            public Line Line { get; set; }
        }
        #endregion

        #region 作図要素
        /// <summary>計算値ブロック参照</summary>
        public BlockReference Block { get; private set; }

        /// <summary>たわみ方向矢印</summary>
        public Arrow S { get; private set; }

        /// <summary>荷重方向矢印</summary>
        public Arrow F { get; private set; }

        /// <summary>主軸1（矢印側）</summary>
        public Arrow M1S { get; private set; }

        /// <summary>主軸1（反対側の線）</summary>
        public Arrow M1E { get; private set; }

        /// <summary>主軸2（矢印側）</summary>
        public Arrow M2S { get; private set; }

        /// <summary>主軸2（反対側の線）</summary>
        public Arrow M2E { get; private set; }

        /// <summary>図心円</summary>
        public Circle Circle { get; private set; }
        #endregion

        /// <summary>計算値ブロック名の頭</summary>
        private const string BlockPrefix = "MECHCALC_INERTIA_";

        private readonly Calculate _calc;
        private readonly Extents3d _extents;

        /// <summary>基準寸法（外形の大きい方の辺）</summary>
        private readonly double _size;

        /// <summary>
        /// The reference size is the larger of width and height. Extents from (0,0) to (200,50)
        /// give size 200, so the circle radius is 4, the axis lines are 120 long, arrow heads are
        /// 10 long and text is 8 high.
        /// </summary>
        public DrawInertia(Calculate calc, Extents3d extents)
        {
            _calc = calc;
            _extents = extents;
            var diag = extents.MaxPoint - extents.MinPoint;
            _size = Math.Max(diag.X, diag.Y);
        }

        /// <summary>
        /// 作図した図形（ブロック参照、矢印、図心円）
        /// </summary>
        public List<Entity> Entities
        {
            get
            {
                // The E arrows contribute only their Line because their Text and Solid are never
                // set. Reading this property before Draw throws, since every arrow property is
                // still null.
                return new List<Entity>
                {
                    Block,
                    S.Text, S.Solid, S.Line,
                    F.Text, F.Solid, F.Line,
                    M2E.Line, M1E.Line,
                    M2S.Text, M2S.Solid, M2S.Line,
                    M1S.Text, M1S.Solid, M1S.Line,
                    Circle,
                };
            }
        }

        /// <summary>
        /// モデル空間に作図
        /// </summary>
        public void Draw(Transaction tr, Database db)
        {
            // The block table is opened for read only. DrawBlock upgrades it to write when it adds
            // the value block definition, and both objects are disposed when this block ends.
            using (var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))
            using (var space = (BlockTableRecord)tr.GetObject(table[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
            {
                var center = _calc.Center;
                // The axis lines use 60% of the size, the load arrow 45% and the deflection arrow
                // 30%, so F and S stay inside the axis cross.
                var axisLength = _size * 0.6;

                // 図心円
                Circle = new Circle(center, Vector3d.ZAxis, _size * 0.02);
                Append(tr, space, Circle, PropertyType.Circle);

                // 主軸1,2
                var main1 = _calc.MainAngle1.Value;
                // Axis 1 points at main1 and its plain line at main1+π. Axis 2 points at main1+π/2
                // and its line at main1−π/2. Each axis therefore spans twice axisLength through
                // the centroid.
                M1S = DrawArrow(tr, space, center, main1, axisLength, "1", PropertyType.Arrow1);
                M1E = DrawLine(tr, space, center, main1 + Math.PI, axisLength, PropertyType.Arrow1);
                M2S = DrawArrow(tr, space, center, main1 + Math.PI / 2.0, axisLength, "2", PropertyType.Arrow2);
                M2E = DrawLine(tr, space, center, main1 - Math.PI / 2.0, axisLength, PropertyType.Arrow2);

                // 荷重方向、たわみ方向
                F = DrawArrow(tr, space, center, _calc.FAngle.Value, _size * 0.45, "F", PropertyType.ArrowF);
                // Angles are passed in radians, because Direction feeds them straight into Cos and
                // Sin.
                S = DrawArrow(tr, space, center, _calc.TawamiAngle.Value, _size * 0.3, "S", PropertyType.ArrowS);

                // 計算値ブロック（外形と主軸線の右）
                var x = Math.Max(_extents.MaxPoint.X, center.X + axisLength) + _size * 0.2;
                // The block goes past whichever reaches further right, the outline or the axis-1
                // end, plus a gap of 20% of the size, level with the outline top. For example, max
                // X 200, centre X 100 and axisLength 120 give max(200, 220) + 40 = 260.
                Block = DrawBlock(tr, db, table, space, new Point3d(x, _extents.MaxPoint.Y, 0.0));
            }
        }

        #region 作図部品
        /// <summary>図形を追加して属性を設定</summary>
        private static void Append(Transaction tr, BlockTableRecord owner, Entity ent, PropertyType type)
        {
            // Properties are applied before the entity is appended, so it is stored already styled
            // for its PropertyType.
            new Property(type).SetProperty(ent);
            owner.AppendEntity(ent);
            // Passing true hands the new object to the transaction. This call must follow
            // AppendEntity, which gives the entity its owner.
            tr.AddNewlyCreatedDBObject(ent, true);
        }

        /// <summary>方向の単位ベクトル</summary>
        private static Vector3d Direction(double angle)
        {
            // Angle 0 gives (1,0,0) and π/2 gives (0,1,0), which is counter-clockwise from the X
            // axis.
            return new Vector3d(Math.Cos(angle), Math.Sin(angle), 0.0);
        }

        /// <summary>図心から方向 angle に長さ length の線</summary>
        private Arrow DrawLine(Transaction tr, BlockTableRecord space, Point3d center, double angle, double length, PropertyType type)
        {
            var line = new Line(center, center + Direction(angle) * length);
            Append(tr, space, line, type);
            return new Arrow { Line = line };
        }

        /// <summary>図心から方向 angle に長さ length の矢印（線、矢じり、文字）</summary>
        private Arrow DrawArrow(Transaction tr, BlockTableRecord space, Point3d center, double angle, double length, string label, PropertyType type)
        {
            // The shaft reaches the full length, so the head triangle overlaps the shaft's last
            // headLength of line.
            var arrow = DrawLine(tr, space, center, angle, length, type);

            var dir = Direction(angle);
            var side = Direction(angle + Math.PI / 2.0);
            var tip = center + dir * length;
            var headLength = _size * 0.05;
            var baseCenter = tip - dir * headLength;
            // The head is 5% of the size long and its base half-width is a third of that. With
            // size 200 the base centre is 10 back from the tip and the corners are ±3.33 sideways.
            // A Solid given three points is a filled triangle.
            arrow.Solid = new Solid(tip, baseCenter + side * (headLength / 3.0), baseCenter - side * (headLength / 3.0));
            Append(tr, space, arrow.Solid, type);

            // 文字は矢じりの先に、中心がおおよそ来るように置く
            var height = TextHeight;
            // The label centre sits half a head length plus one text height beyond the tip.
            // Position is shifted back by about 0.35 height per character and half a height down,
            // so a one-character label lands roughly centred on that point.
            var labelCenter = tip + dir * (headLength * 0.5 + height);
            arrow.Text = new DBText
            {
                TextString = label,
                Height = height,
                Position = labelCenter - new Vector3d(height * 0.35 * label.Length, height * 0.5, 0.0),
            };
            Append(tr, space, arrow.Text, type);
            return arrow;
        }

        /// <summary>文字高さ</summary>
        private double TextHeight
        {
            // The arrow labels and the rows of the value block share this height, 4% of the size.
            get { return _size * 0.04; }
        }

        /// <summary>計算値ブロックを定義して挿入</summary>
        private BlockReference DrawBlock(Transaction tr, Database db, BlockTable table, BlockTableRecord space, Point3d position)
        {
            var lines = new[]
            {
                "A = " + _calc.A + " mm2",
                "Xg = " + _calc.Xg + " mm",
                "Yg = " + _calc.Yg + " mm",
                "I1 = " + _calc.I1 + " mm4",
                "I2 = " + _calc.I2 + " mm4",
                "θ1 = " + _calc.MainAngle1 + "°",
                "θF = " + _calc.FAngle + "°",
                "θS = " + _calc.TawamiAngle + "°",
                "Ieff = " + _calc.Ieff + " mm4",
                "Sc = " + _calc.Sc + " mm3",
                "St = " + _calc.St + " mm3",
            };

            // 重複しないブロック名
            var no = 1;
            // The lowest free suffix is used. If _1 and _2 exist, the new block is named _3, so
            // each Draw adds a new definition and keeps the earlier ones.
            while (table.Has(BlockPrefix + no))
            {
                no++;
            }

            var record = new BlockTableRecord { Name = BlockPrefix + no, Origin = Point3d.Origin };
            // The table arrives opened for read from Draw, and Add needs it open for write.
            table.UpgradeOpen();
            var recordId = table.Add(record);
            tr.AddNewlyCreatedDBObject(record, true);

            var height = TextHeight;
            for (int i = 0; i < lines.Length; i++)
            {
                // Row i sits at y = −1.6·height·(i+1), so the first row is already below the block
                // origin. With height 8 the rows fall at −12.8, −25.6, and so on. Because the
                // block is inserted at the outline top, the text hangs downward from there.
                var text = new DBText
                {
                    TextString = lines[i],
                    Height = height,
                    Position = new Point3d(0.0, -height * 1.6 * (i + 1), 0.0),
                };
                Append(tr, record, text, PropertyType.Table);
            }

            // The texts were placed relative to the record origin (0,0,0), so they follow the
            // reference's insertion point.
            var block = new BlockReference(position, recordId);
            Append(tr, space, block, PropertyType.Table);
            return block;
        }
        #endregion
    }
}
