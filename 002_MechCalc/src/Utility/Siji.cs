/*
 * Represents one support, load or segment marker placed along a member, holding its position in
 * millimetres, its loads, reactions and displacements, and a restraint flag for each direction.
 * The constructors set the type and derive the restraint flags through Initialize, either from a
 * type or from a drawing block name. ToInputData turns a list of these items into a
 * position-ordered sequence: each distributed load is split at every other item's position, and
 * each item's distance to the next is stored in L. GetStructSiji and SetStructSiji pass values to
 * and from a StructSiji. GetBlockName and GetSijiType map between types and block names.
 */
using System;
using System.Collections.Generic;
using NordaRia.DatabaseServices;
using System.Linq;

namespace Mechcalc.Utility
{
    /// <summary>
    /// 支持など
    /// 位置がmmで、その他の単位は通常とおり
    /// </summary>
    public class Siji
    {
        /// <summary>支持種別</summary>
        public SijiType Type { get; set; }
        /// <summary>図面オブジェクトのObjectId</summary>
        public ObjectId ObjId { get; set; }

        public ObjectId BlkId { get; set; }

        /// <summary>位置</summary>
        public double PosX { get; set; }
        /// <summary>位置</summary>
        public double EndPosX { get; set; }
        public double Rotation { get; set; }
        /// <summary>荷重間の長さ（次の荷重までの距離）</summary>

        public double L { get; set; }
        /// <summary>荷重など</summary>
        public double Fx { get; set; }
        public double Fz { get; set; }
        public double M { get; set; }
        /// <summary>単位梁の長さ（分布荷重の等分布分）</summary>
        public double Span { get; set; }
        /// <summary>反力</summary>
        public double Rfx { get; set; }
        public double Rfz { get; set; }
        public double Rm { get; set; }
        public double Wz { get; set; }
        /// <summary>等価集中荷重</summary>
        public double Efz { get; set; }
        public double Em { get; set; }
        /// <summary>変位</summary>
        public double Dx { get; set; }
        public double Dz { get; set; }
        public double Dm { get; set; }
        /// <summary>支持状態を示す</summary>
        public bool IsValidFx { get; set; }
        public bool IsValidFz { get; set; }
        public bool IsValidM { get; set; }
        /// <summary>支持のグループ</summary>
        public List<Siji> Group { get; set; }
        public List<double> SplitLenList { get; set; }
        /// <summary>初期化</summary>
        /// <param name="type"></param>
        public Siji(SijiType type)
        {
            Initialize(type);
        }
        /// <summary>初期化</summary>
        /// <param name="blockName">ブロック名</param>
        public Siji(string blockName)
        {
            // GetSijiType throws ArgumentException unless the name starts with GEFBW followed by a
            // known type letter, so this constructor fails for any other block.
            var type = GetSijiType(blockName);
            Initialize(type);
        }
        /// <summary>初期化</summary>
        /// <param name="type"></param>
        public void Initialize(SijiType type)
        {
            Type = type;
            // A false flag marks a restrained direction, whose load KeepReaction moves into the
            // reaction. Every direction starts free and only the four support types restrain some:
            // Fixed restrains all three, Support restrains Fx and Fz, MoveSupport restrains only
            // Fz and Guide restrains only M. Any other type stays free in all directions.
            IsValidFx = true;
            IsValidFz = true;
            IsValidM = true;
            switch (type)
            {
                case SijiType.Fixed:
                    IsValidFx = false;
                    IsValidFz = false;
                    IsValidM = false;
                    break;
                case SijiType.Support:
                    IsValidFx = false;
                    IsValidFz = false;
                    break;
                case SijiType.MoveSupport:
                    IsValidFz = false;
                    break;
                case SijiType.Guide:
                    IsValidM = false;
                    break;
            }
        }
        public Siji Clone()
        {
            // The copy takes its restraint flags from Initialize in the constructor rather than
            // from this object. It copies only the identifiers, position, Span, L and the three
            // loads, so EndPosX, reactions and displacements start at their defaults.
            return new Siji(Type)
            {
                ObjId = ObjId,
                BlkId = BlkId,
                PosX = PosX,
                Span = Span,
                L = L,
                Fx = Fx,
                Fz = Fz,
                M = M,
            };
        }
        public override string ToString()
        {
            // Each restraint flag is shown as i when the direction is free and o when it is
            // restrained, ahead of the matching load value.
            return string.Format("<{0,-11}> ({1})Fx={2:0.###}, ({3})Fz={4:0.###}, ({5})M={6:0.###}, Rfx={7:0.###}, Rfz={8:0.###}, Rm={9:0.###}, Wz={10:0.###}, Efz={11:0.###}, Em={12:0.###}, dx={13:0.###E0}, dz={14:0.###E0}, dm={15:0.###E0}, L={16:0.###}",
                                    Type, IsValidFx ? "i" : "o", Fx, IsValidFz ? "i" : "o", Fz, IsValidM ? "i" : "o", M,
                                    Rfx, Rfz, Rm, Wz, Efz, Em, Dx, Dz, Dm,
                                    L);
        }
        /// <summary>状態入出力しに応じて反力、荷重を0にする</summary>
        public void KeepReaction()
        {
            // For each restrained direction the reaction becomes the negated load and the load is
            // cleared; for example Fz = 5 on a Support gives Rfz = -5 and Fz = 0. Free directions
            // are left untouched.
            if (!IsValidFx)
            {
                // 反力保持、力を０クリア
                Rfx = -Fx;
                Fx = 0;
            }
            if (!IsValidFz)
            {
                // 反力保持、力を０クリア
                Rfz = -Fz;
                Fz = 0;
            }
            if (!IsValidM)
            {
                // 反力保持、力を０クリア
                Rm = -M;
                M = 0;
            }
        }
        /// <summary>荷重を等価荷重に置き換える</summary>
        public void SubstEquiv()
        {
            // The equivalent loads are taken off the applied loads, and in a restrained direction
            // the same amount is added to the reaction. Load plus reaction therefore changes, by
            // -Efz or -Em, only where the direction is free.
            Fz -= Efz;
            if (!IsValidFz) { Rfz += Efz; }
            M -= Em;
            if (!IsValidM) { Rm += Em; }
        }

        /// <summary>入力支持に不備がないかチェック</summary>
        /// <param name="sijiList"></param>
        /// <returns></returns>
        public static bool Check(List<Siji> sijiList)
        {
            var fxCnt = sijiList.Count(a => !a.IsValidFx);
            var fzCnt = sijiList.Count(a => !a.IsValidFz);
            var mCnt = sijiList.Count(a => !a.IsValidM);
            // Passes only with at least one Fx and one Fz restraint, plus either a moment
            // restraint or a second Fz restraint. A Support and a MoveSupport give fxCnt 1, fzCnt
            // 2 and mCnt 0 and pass; a single Fixed gives 1, 1, 1 and passes; two MoveSupports
            // give fxCnt 0 and fail.
            if ((fxCnt >= 1 && fzCnt >= 1) && (mCnt >= 1 || fzCnt >= 2))
            {
                return true;
            }
            // On failure the counts are logged and an error message is shown before false is
            // returned.
            Logger.Log.Debug(string.Format("支持が不十分：fxCnt={0}, fzCnt={1}, mCnt={2}", fxCnt, fzCnt, mCnt));
            Message.ShowError("支持が不十分です。");
            return false;
        }

        /// <summary>
        /// Mutates the passed list by appending Term items at 0 and lineLen and one DEnd for every
        /// DStart, so the caller's list grows on each call.
        /// </summary>
        public static List<Siji> ToInputData(List<Siji> sijiList, double lineLen)
        {
            // 両端に端点を追加
            sijiList.Add(new Siji(SijiType.Term) { PosX = 0.0 });
            sijiList.Add(new Siji(SijiType.Term) { PosX = lineLen });
            // 分布荷重用dEndを手動追加
            var dsList = sijiList.Where(a => a.Type == SijiType.DStart).ToList();
            foreach (var ds in dsList)
            {
                // 分布荷重区間終わり
                var dEnd = new Siji(SijiType.DEnd) { PosX = ds.EndPosX };
                sijiList.Add(dEnd);
            }
            // 位置の配列を作って
            var positions = sijiList.Select(a => a.PosX).OrderBy(a => a).Distinct().ToList();
            // 左から振られた番号を作って
            var pos2index = positions.Select((d, i) => new Tuple<double, int>(d, i)).ToDictionary(a => a.Item1);
            // 区間番号ごとに分割した分布荷重
            var splitDic = new SortedList<int, Siji>();
            // positions holds the sorted distinct positions, so an index in it numbers the
            // interval starting there from the left, and the dictionary keys cannot collide. Each
            // distributed load is cut into one piece per interval between its start and end. Where
            // loads overlap in an interval, their Fz values are added into the piece created there
            // first.
            foreach (var ds in dsList)
            {
                // 荷重区間始まりと荷重区間終わりの位置の番号Noを求める
                var sti = pos2index[ds.PosX].Item2;
                var endi = pos2index[ds.EndPosX].Item2;
                // 位置の区間ごとに分割して分布荷重作る
                for (int i = sti; i < endi; i++)
                {
                    // 既に分布荷重があれば、足すだけ
                    if (splitDic.ContainsKey(i))
                    {
                        splitDic[i].Fz += ds.Fz;
                    }
                    else
                    {
                        // もとの分布荷重を複製（位置、長さ修正）
                        var newDs = ds.Clone();
                        newDs.PosX = positions[i];
                        newDs.EndPosX = positions[i + 1];
                        // Span is the interval length divided by 1000, so a piece from 500 to 1000
                        // gets Span 0.5.
                        newDs.Span = (newDs.EndPosX - newDs.PosX) / 1000;
                        splitDic.Add(i, newDs);
                    }
                }
            }
            // 元の分布荷重を除き、分割した分布荷重と区間終わりを追加
            var rList = sijiList.Where(a => a.Type != SijiType.DStart && a.Type != SijiType.DEnd).ToList();
            // The original DStart items and all DEnd items have been left out; each split piece is
            // added, followed by a new DEnd at the end of its interval.
            foreach (var kv in splitDic)
            {
                rList.Add(kv.Value);
                rList.Add(new Siji(SijiType.DEnd) { PosX = positions[kv.Key + 1] });
            }
            // At one position Term sorts first, then DEnd, then other items, then DStart. A piece
            // ending at a point therefore comes before the loads there, and a new piece starts
            // after them.
            rList = rList.OrderBy(a => a.PosX).ThenBy(a => a.Type == SijiType.Term ? -9 : a.Type == SijiType.DEnd ? -1 : a.Type == SijiType.DStart ? 1 : 0).ToList();
            // Walking backwards sets each item's L to the distance to the next item divided by
            // 1000. It lets RemoveAt drop a Term that shares its position with the next item
            // without shifting the indices still to visit. The last item's L is not set here. With
            // lineLen 2000, a Support at 0, a DStart from 500 to 1500 and a point load at 1000,
            // the Term at 0 gets L 0 and is removed and the Support gets 0.5. The load becomes two
            // pieces of Span 0.5 meeting at 1000.
            for (int i = rList.Count - 2; i >= 0; i--)
            {
                rList[i].L = (rList[i + 1].PosX - rList[i].PosX) / 1000;
                if (rList[i].Type == SijiType.Term && MathEx.IsZero(rList[i].L))
                {
                    rList.RemoveAt(i);
                }
            }
            return rList;
        }

        /// <summary>ブロック名取得</summary>
        /// <param name="lineLen">部材長</param>
        /// <returns></returns>
        public string GetBlockName(double lineLen)
        {
            // Each sign letter is M when load plus reaction in that direction is negative and P
            // otherwise, zero included.
            var fz = (Fz + Rfz < 0 ? "M" : "P");
            var fx = (Fx + Rfx < 0 ? "M" : "P");
            var m = (M + Rm < 0 ? "M" : "P");
            var name = "GEFBW";
            // Types without a case, such as Term, get the bare prefix; for example a Support with
            // Fz + Rfz = -5 and Fx + Rfx = 0 is named GEFBWFMP.
            switch (Type)
            {
                case SijiType.Fixed:
                    // Fixed adds R when the position lies beyond half of lineLen and L otherwise.
                    var left = PosX > lineLen * 0.5 ? "R" : "L";
                    name += "E" + left + fz + fx + m;
                    break;
                case SijiType.Support:
                    name += "F" + fz + fx;
                    break;
                case SijiType.MoveSupport:
                    name += "L" + fz;
                    break;
                case SijiType.Guide:
                    name += "B" + m;
                    break;
                case SijiType.F:
                    name += "K";
                    break;
                case SijiType.M:
                    name += "M";
                    break;
                case SijiType.DStart:
                case SijiType.DEnd:
                    // DStart and DEnd share the letter Q, and GetSijiType reads Q back as DStart.
                    name += "Q";
                    break;
            }
            return name;
        }
        /// <summary>ブロック名から支持種別を返す</summary>
        /// <param name="name">ブロック名</param>
        /// <returns></returns>
        private SijiType GetSijiType(string name)
        {
            // Matching uses an upper-cased copy, so the prefix and type letter match in any case;
            // the sixth character selects the type.
            var nm2 = name.ToUpper();
            if (nm2.StartsWith("GEFBW") && nm2.Length >= 6)
            {
                switch (nm2[5])
                {
                    case 'E':
                        return SijiType.Fixed;
                    case 'F':
                        return SijiType.Support;
                    case 'L':
                        return SijiType.MoveSupport;
                    case 'B':
                        return SijiType.Guide;
                    case 'K':
                        return SijiType.F;
                    case 'M':
                        return SijiType.M;
                    case 'Q':
                        return SijiType.DStart;
                }
            }
            throw new ArgumentException(string.Format("ブロック名エラー : {0}", name));
        }
        /// <summary>解析プロシージャー用に変換</summary>
        public StructSiji GetStructSiji()
        {
            // Restraint flags are passed as bytes, 1 for free and 0 for restrained. Reactions,
            // Span and position are not part of the struct.
            return new StructSiji
            {
                L = L,
                Fx = Fx,
                Fz = Fz,
                M = M,
                Dx = Dx,
                Dz = Dz,
                Dm = Dm,
                Wz = Wz,
                IsValidFx = (byte)(IsValidFx ? 1 : 0),
                IsValidFz = (byte)(IsValidFz ? 1 : 0),
                IsValidM = (byte)(IsValidM ? 1 : 0),
            };
        }
        /// <summary>解析後の値をセットします</summary>
        /// <param name="siji"></param>
        public void SetStructSiji(StructSiji siji)
        {
            // Only loads and displacements are read back; L, Wz and the restraint flags keep their
            // values.
            Fx = siji.Fx;
            Fz = siji.Fz;
            M = siji.M;
            Dx = siji.Dx;
            Dz = siji.Dz;
            Dm = siji.Dm;
        }
    }
}
