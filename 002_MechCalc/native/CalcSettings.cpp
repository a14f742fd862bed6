// CalcSettings.grx : 断面性能の線分・円弧・円ごとの寄与（LineEx / ArcEx / CircleEx から DllImport）
//
// 面積分はグリーンの定理で境界の線積分に直す。CalcA と同じ形
//   A = 1/2 ∮ (x dy - y dx)
// に合わせ、f が n 次の同次式のとき
//   ∫∫ f dA = 1/(n+2) ∮ f (x dy - y dx)
// を使う（Sx=∫y dA, Sy=∫x dA は n=1、Ixx=∫y² dA, Iyy=∫x² dA, Ixy=∫xy dA は n=2）。
// 座標はオフセット原点からの相対値。反時計回りの境界で正。

#include <cmath>

namespace
{
    // ---------------------------------------------------------------
    // 線分: x = b + a t, y = d + c t (t = -1 .. 1)
    //   x dy - y dx = (b c - a d) dt （一定）
    // ---------------------------------------------------------------

    // t = -1 .. 1 の積分  ∫ (p + q t)(r + s t) dt = 2 p r + 2 q s / 3
    double LineProduct(double p, double q, double r, double s)
    {
        return 2.0 * p * r + 2.0 * q * s / 3.0;
    }

    // ---------------------------------------------------------------
    // 円弧: x = ox + R cosθ, y = oy + R sinθ
    //   x dy - y dx = R (ox cosθ + oy sinθ + R) dθ
    // cosθ, sinθ の多項式（3次まで）を係数 k[i][j]（cos^i sin^j）で持ち、
    // 単項式ごとの原始関数で θ における値を求める。
    // ---------------------------------------------------------------
    const int Deg = 4;

    struct Poly
    {
        double k[Deg][Deg];

        Poly()
        {
            for (int i = 0; i < Deg; i++)
                for (int j = 0; j < Deg; j++)
                    k[i][j] = 0.0;
        }

        // p0 + pc cosθ + ps sinθ
        static Poly Linear(double p0, double pc, double ps)
        {
            Poly p;
            p.k[0][0] = p0;
            p.k[1][0] = pc;
            p.k[0][1] = ps;
            return p;
        }

        Poly operator*(const Poly& o) const
        {
            Poly r;
            for (int i = 0; i < Deg; i++)
                for (int j = 0; i + j < Deg; j++)
                    for (int m = 0; i + m < Deg; m++)
                        for (int n = 0; j + n < Deg && i + m + j + n < Deg; n++)
                            r.k[i + m][j + n] += k[i][j] * o.k[m][n];
            return r;
        }
    };

    // ∫ cos^i sin^j dθ の原始関数（i + j <= 3）
    double Antiderivative(int i, int j, double th, double c, double s)
    {
        switch (i * 10 + j)
        {
        case 0:  return th;                              // 1
        case 10: return s;                               // c
        case 1:  return -c;                              // s
        case 20: return th / 2.0 + s * c / 2.0;          // c²
        case 2:  return th / 2.0 - s * c / 2.0;          // s²
        case 11: return s * s / 2.0;                     // c s
        case 30: return s - s * s * s / 3.0;             // c³
        case 3:  return -c + c * c * c / 3.0;            // s³
        case 21: return -c * c * c / 3.0;                // c² s
        case 12: return s * s * s / 3.0;                 // c s²
        }
        return 0.0;
    }

    double Integrate(const Poly& p, double th, double c, double s)
    {
        double sum = 0.0;
        for (int i = 0; i < Deg; i++)
            for (int j = 0; i + j < Deg; j++)
                if (p.k[i][j] != 0.0)
                    sum += p.k[i][j] * Antiderivative(i, j, th, c, s);
        return sum;
    }

    // (x dy - y dx)/dθ
    Poly ArcW(double R, double ox, double oy)
    {
        return Poly::Linear(R * R, R * ox, R * oy);
    }

    Poly ArcX(double R, double ox)
    {
        return Poly::Linear(ox, R, 0.0);
    }

    Poly ArcY(double R, double oy)
    {
        return Poly::Linear(oy, 0.0, R);
    }

    const double Pi = 3.14159265358979323846;
}

extern "C"
{
    // ----- 線分 -----
    double LineSx(double a, double b, double c, double d)
    {
        return (b * c - a * d) / 3.0 * LineProduct(d, c, 1.0, 0.0);
    }

    double LineSy(double a, double b, double c, double d)
    {
        return (b * c - a * d) / 3.0 * LineProduct(b, a, 1.0, 0.0);
    }

    double LineIxx(double a, double b, double c, double d)
    {
        return (b * c - a * d) / 4.0 * LineProduct(d, c, d, c);
    }

    double LineIyy(double a, double b, double c, double d)
    {
        return (b * c - a * d) / 4.0 * LineProduct(b, a, b, a);
    }

    double LineIxy(double a, double b, double c, double d)
    {
        return (b * c - a * d) / 4.0 * LineProduct(b, a, d, c);
    }

    // ----- 円弧（θ における原始関数の値。呼び出し側で終点 − 始点） -----
    double ArcSx(double R, double ox, double oy, double th, double cos, double sin)
    {
        return Integrate(ArcY(R, oy) * ArcW(R, ox, oy), th, cos, sin) / 3.0;
    }

    double ArcSy(double R, double ox, double oy, double th, double cos, double sin)
    {
        return Integrate(ArcX(R, ox) * ArcW(R, ox, oy), th, cos, sin) / 3.0;
    }

    double ArcIxx(double R, double ox, double oy, double th, double cos, double sin)
    {
        return Integrate(ArcY(R, oy) * ArcY(R, oy) * ArcW(R, ox, oy), th, cos, sin) / 4.0;
    }

    double ArcIyy(double R, double ox, double oy, double th, double cos, double sin)
    {
        return Integrate(ArcX(R, ox) * ArcX(R, ox) * ArcW(R, ox, oy), th, cos, sin) / 4.0;
    }

    double ArcIxy(double R, double ox, double oy, double th, double cos, double sin)
    {
        return Integrate(ArcX(R, ox) * ArcY(R, oy) * ArcW(R, ox, oy), th, cos, sin) / 4.0;
    }

    // ----- 円（中心 (x, y)、反時計回りの全周） -----
    double CircleSx(double x, double y, double R)
    {
        return Pi * R * R * y;
    }

    double CircleSy(double x, double y, double R)
    {
        return Pi * R * R * x;
    }

    double CircleIxx(double x, double y, double R)
    {
        return Pi * R * R * R * R / 4.0 + Pi * R * R * y * y;
    }

    double CircleIyy(double x, double y, double R)
    {
        return Pi * R * R * R * R / 4.0 + Pi * R * R * x * x;
    }

    double CircleIxy(double x, double y, double R)
    {
        return Pi * R * R * x * y;
    }
}
