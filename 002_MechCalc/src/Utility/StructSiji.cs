using System.Runtime.InteropServices;

namespace Mechcalc.Utility
{
    /// <summary>
    /// 解析プロシージャー用の節点データ（Siji.GetStructSiji / SetStructSiji）
    /// 長さ m, 力 N, モーメント N·m, 分布荷重 N/m, 変位 m, 回転角 rad
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructSiji
    {
        /// <summary>次の節点までの長さ</summary>
        public double L;
        /// <summary>荷重（出力：拘束方向は支点に作用する力＝反力の符号反転）</summary>
        public double Fx;
        public double Fz;
        public double M;
        /// <summary>変位（出力）</summary>
        public double Dx;
        public double Dz;
        public double Dm;
        /// <summary>次の節点までの分布荷重</summary>
        public double Wz;
        /// <summary>1:自由（荷重既知） 0:拘束（反力未知）</summary>
        public byte IsValidFx;
        public byte IsValidFz;
        public byte IsValidM;
    }
}
