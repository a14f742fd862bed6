namespace Mechcalc.Enum
{
    /// <summary>数値の種類（表示形式）</summary>
    public enum ValueCategory
    {
        /// <summary>断面２次モーメント</summary>
        I,
        /// <summary>断面係数</summary>
        ScSt,
        /// <summary>角度</summary>
        Angle,
        /// <summary>面積</summary>
        Area,
        /// <summary>図心</summary>
        Center,
        /// <summary>定荷重線</summary>
        Defline,
        /// <summary>縮尺</summary>
        Scale,
        /// <summary>反力</summary>
        SijiFM,
    }
}
