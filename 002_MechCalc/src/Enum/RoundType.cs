namespace Mechcalc.Enum
{
    /// <summary>丸め方</summary>
    public enum RoundType
    {
        /// <summary>四捨五入</summary>
        Round,
        /// <summary>切り上げ</summary>
        Up,
        /// <summary>切り捨て</summary>
        Down,
    }
}
