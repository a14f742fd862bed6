namespace Mechcalc.Utility
{
    /// <summary>支持・荷重の種別</summary>
    public enum SijiType
    {
        /// <summary>端点（梁の両端）</summary>
        Term,
        /// <summary>固定</summary>
        Fixed,
        /// <summary>固定支持（ピン）</summary>
        Support,
        /// <summary>移動支持（ローラー）</summary>
        MoveSupport,
        /// <summary>平行ガイド</summary>
        Guide,
        /// <summary>集中荷重</summary>
        F,
        /// <summary>モーメント荷重</summary>
        M,
        /// <summary>分布荷重区間始まり</summary>
        DStart,
        /// <summary>分布荷重区間終わり</summary>
        DEnd,
    }
}
