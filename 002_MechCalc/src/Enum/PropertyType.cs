namespace Mechcalc.Enum
{
    /// <summary>作図要素の種類（CalcIniのタイプ番号に対応）</summary>
    public enum PropertyType
    {
        /// <summary>ポリライン1</summary>
        Polyline1,
        /// <summary>図心円</summary>
        Circle,
        /// <summary>主軸矢印1</summary>
        Arrow1,
        /// <summary>主軸矢印2</summary>
        Arrow2,
        /// <summary>荷重方向矢印</summary>
        ArrowF,
        /// <summary>たわみ方向矢印</summary>
        ArrowS,
        /// <summary>ポリライン2</summary>
        Polyline2,
        /// <summary>ドーナツ</summary>
        Donut,
        /// <summary>領域</summary>
        Region,
        /// <summary>支持</summary>
        Siji,
        /// <summary>表</summary>
        Table,
        /// <summary>梁</summary>
        Hari,
        /// <summary>ポリライン文字</summary>
        PolylineText,
    }
}
