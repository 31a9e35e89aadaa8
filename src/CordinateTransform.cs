/*
 * Converts a latitude and longitude given in degrees into plane x and y coordinates for one of 19
 * zones, picked by the zero-based index CS. The type initializer builds every table once: the zone
 * origins φ0 and λ0, the series coefficients A and α derived from n, and S_, the scaled meridian
 * arc up to each zone's origin latitude. Transform maps the point to a conformal latitude, forms
 * ξ' and η' from it and the longitude offset, adds the harmonic corrections from tempforx and
 * tempfory, and scales by A_. The class keeps no instance state, so calls can be made in any
 * order.
 */
using System;

namespace MellaRix
{
    class CordinateTransform
    {
        ///平成23年国土交通省告示第1102号 6条
        private const double F = 298.257222101;                         //逆扁平率
        private const double a = 6378137.0;                             /// 楕円体の長半径
        /// <summary>
        /// With F as the inverse flattening f = 1/F, this equals f/(2 − f), about 0.0016792, and
        /// every coefficient in A and α is a power series in it.
        /// </summary>
        private const double n = 1 /(2* F - 1);
        private const double m0 = 0.9999;                                 //平面直角座標系上の原点(座標変換後座標系上の原点)における経線上の点の縮尺係数
        private const double A_ = 6366812.400856472;                                //楕円体に依存する測地学上の係数
        /// <summary>
        /// Degrees per radian, about 57.2958; the S_ entries divide each origin latitude by it to
        /// get radians.
        /// </summary>
        private const double ρ = 180 / Math.PI;
        //平成23年国土交通省告示第1102号 別表1
        private static System.Collections.ObjectModel.ReadOnlyCollection<double> φ0
            = new System.Collections.ObjectModel.ReadOnlyCollection<double>(new double[19] { 33, 33, 36, 33, 36, 36, 36, 36, 36, 40, 44, 44, 44, 26, 26, 26, 26, 20, 26 }); //原点の緯度
        /// <summary>
        /// Origin longitudes in decimal degrees, with minutes written as a fraction of 60 (132 +
        /// 10/60 ≈ 132.1667). A CS outside 0–18 makes the indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static System.Collections.ObjectModel.ReadOnlyCollection<double> λ0
            = new System.Collections.ObjectModel.ReadOnlyCollection<double>(new double[19] { 129.5, 131.0, 132 + 10 / 60.0, 133 + 30 / 60.0, 134 + 20 / 60.0, 136, 137 + 10 / 60.0, 138 + 30 / 60.0, 139 + 50 / 60.0, 140 + 50 / 60.0, 140 + 15 / 60.0, 142 + 15 / 60.0, 144 + 15 / 60.0, 142, 127.5, 124, 131, 136, 154 }); //原点の経度

        ///平成23年国土交通省告示第1102号 16条
        private static System.Collections.ObjectModel.ReadOnlyCollection<double> A =
                                                new System.Collections.ObjectModel.ReadOnlyCollection<double>(
                                                    new double[6]
                                                        {
                                                            1.0+Math.Pow(n, 2)/4.0+Math.Pow(n, 4)/64,
                                                            -3.0/2*(n - n * n * n / 8 - Math.Pow(n, 5)/64),
                                                            15.0/16*(Math.Pow(n, 2)-Math.Pow(n, 4)/4),
                                                            -35.0/48*(Math.Pow(n, 3) - (5.0/16) * Math.Pow(n, 5)),
                                                            315.0/512*Math.Pow(n, 4),
                                                            -693.0/1280*Math.Pow(n, 5)
                                                        }
                                                    );
        /// <summary>
        /// Five coefficients for the harmonics in tempforx and tempfory; α[k] multiplies the
        /// harmonic 2(k+1). The first, dominated by n/2, is about 0.00084.
        /// </summary>
        private static System.Collections.ObjectModel.ReadOnlyCollection<double> α =
                                                        new System.Collections.ObjectModel.ReadOnlyCollection<double>(
                            new double[5]
                                {
                                    1 / 2.0 * n - 2 / 3.0 * Math.Pow(n, 2) +5 / 16.0 * Math.Pow(n, 3) + 41 / 180.0 * Math.Pow(n, 4) -127 / 288.0 * Math.Pow(n, 5),
                                    13.0 / 48 * Math.Pow(n, 2) - 3.0 / 5 * Math.Pow(n, 3) + 557.0 / 1440 * Math.Pow(n, 4) + 281.0/630 * Math.Pow(n, 5),
                                    61.0 / 240 * Math.Pow(n, 3) - 103.0 / 140 * Math.Pow(n, 4) + 15061.0 / 26880 * Math.Pow(n, 5),
                                    49561.0 / 161280 * Math.Pow(n, 4) - 179.0 / 168 * Math.Pow(n, 5),
                                    34729.0 / 80640 * Math.Pow(n, 5)
                                });

        /// <summary>
        /// Static field initializers run in textual order, so this array must stay below φ0 and A;
        /// moved above them it would read null references and the type initializer would fail. Each
        /// entry sums A[0] times the origin latitude in radians and A[k] times sin(2kφ0) for k =
        /// 1..5, then scales the total by the leading constant.
        /// </summary>
        private static double[] S_ = {
                                    6366807.912604471 * (A[0] * φ0[ 0] / ρ + A[1] * Math.Sin(2 * φ0[ 0] / ρ) + A[2] * Math.Sin(4 * φ0[ 0] / ρ) + A[3] * Math.Sin(6 * φ0[ 0] / ρ) + A[4] * Math.Sin(8 * φ0[ 0] / ρ) + A[5] * Math.Sin(10 * φ0[ 0] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 1] / ρ + A[1] * Math.Sin(2 * φ0[ 1] / ρ) + A[2] * Math.Sin(4 * φ0[ 1] / ρ) + A[3] * Math.Sin(6 * φ0[ 1] / ρ) + A[4] * Math.Sin(8 * φ0[ 1] / ρ) + A[5] * Math.Sin(10 * φ0[ 1] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 2] / ρ + A[1] * Math.Sin(2 * φ0[ 2] / ρ) + A[2] * Math.Sin(4 * φ0[ 2] / ρ) + A[3] * Math.Sin(6 * φ0[ 2] / ρ) + A[4] * Math.Sin(8 * φ0[ 2] / ρ) + A[5] * Math.Sin(10 * φ0[ 2] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 3] / ρ + A[1] * Math.Sin(2 * φ0[ 3] / ρ) + A[2] * Math.Sin(4 * φ0[ 3] / ρ) + A[3] * Math.Sin(6 * φ0[ 3] / ρ) + A[4] * Math.Sin(8 * φ0[ 3] / ρ) + A[5] * Math.Sin(10 * φ0[ 3] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 4] / ρ + A[1] * Math.Sin(2 * φ0[ 4] / ρ) + A[2] * Math.Sin(4 * φ0[ 4] / ρ) + A[3] * Math.Sin(6 * φ0[ 4] / ρ) + A[4] * Math.Sin(8 * φ0[ 4] / ρ) + A[5] * Math.Sin(10 * φ0[ 4] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 5] / ρ + A[1] * Math.Sin(2 * φ0[ 5] / ρ) + A[2] * Math.Sin(4 * φ0[ 5] / ρ) + A[3] * Math.Sin(6 * φ0[ 5] / ρ) + A[4] * Math.Sin(8 * φ0[ 5] / ρ) + A[5] * Math.Sin(10 * φ0[ 5] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 6] / ρ + A[1] * Math.Sin(2 * φ0[ 6] / ρ) + A[2] * Math.Sin(4 * φ0[ 6] / ρ) + A[3] * Math.Sin(6 * φ0[ 6] / ρ) + A[4] * Math.Sin(8 * φ0[ 6] / ρ) + A[5] * Math.Sin(10 * φ0[ 6] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 7] / ρ + A[1] * Math.Sin(2 * φ0[ 7] / ρ) + A[2] * Math.Sin(4 * φ0[ 7] / ρ) + A[3] * Math.Sin(6 * φ0[ 7] / ρ) + A[4] * Math.Sin(8 * φ0[ 7] / ρ) + A[5] * Math.Sin(10 * φ0[ 7] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 8] / ρ + A[1] * Math.Sin(2 * φ0[ 8] / ρ) + A[2] * Math.Sin(4 * φ0[ 8] / ρ) + A[3] * Math.Sin(6 * φ0[ 8] / ρ) + A[4] * Math.Sin(8 * φ0[ 8] / ρ) + A[5] * Math.Sin(10 * φ0[ 8] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[ 9] / ρ + A[1] * Math.Sin(2 * φ0[ 9] / ρ) + A[2] * Math.Sin(4 * φ0[ 9] / ρ) + A[3] * Math.Sin(6 * φ0[ 9] / ρ) + A[4] * Math.Sin(8 * φ0[ 9] / ρ) + A[5] * Math.Sin(10 * φ0[ 9] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[10] / ρ + A[1] * Math.Sin(2 * φ0[10] / ρ) + A[2] * Math.Sin(4 * φ0[10] / ρ) + A[3] * Math.Sin(6 * φ0[10] / ρ) + A[4] * Math.Sin(8 * φ0[10] / ρ) + A[5] * Math.Sin(10 * φ0[10] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[11] / ρ + A[1] * Math.Sin(2 * φ0[11] / ρ) + A[2] * Math.Sin(4 * φ0[11] / ρ) + A[3] * Math.Sin(6 * φ0[11] / ρ) + A[4] * Math.Sin(8 * φ0[11] / ρ) + A[5] * Math.Sin(10 * φ0[11] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[12] / ρ + A[1] * Math.Sin(2 * φ0[12] / ρ) + A[2] * Math.Sin(4 * φ0[12] / ρ) + A[3] * Math.Sin(6 * φ0[12] / ρ) + A[4] * Math.Sin(8 * φ0[12] / ρ) + A[5] * Math.Sin(10 * φ0[12] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[13] / ρ + A[1] * Math.Sin(2 * φ0[13] / ρ) + A[2] * Math.Sin(4 * φ0[13] / ρ) + A[3] * Math.Sin(6 * φ0[13] / ρ) + A[4] * Math.Sin(8 * φ0[13] / ρ) + A[5] * Math.Sin(10 * φ0[13] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[14] / ρ + A[1] * Math.Sin(2 * φ0[14] / ρ) + A[2] * Math.Sin(4 * φ0[14] / ρ) + A[3] * Math.Sin(6 * φ0[14] / ρ) + A[4] * Math.Sin(8 * φ0[14] / ρ) + A[5] * Math.Sin(10 * φ0[14] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[15] / ρ + A[1] * Math.Sin(2 * φ0[15] / ρ) + A[2] * Math.Sin(4 * φ0[15] / ρ) + A[3] * Math.Sin(6 * φ0[15] / ρ) + A[4] * Math.Sin(8 * φ0[15] / ρ) + A[5] * Math.Sin(10 * φ0[15] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[16] / ρ + A[1] * Math.Sin(2 * φ0[16] / ρ) + A[2] * Math.Sin(4 * φ0[16] / ρ) + A[3] * Math.Sin(6 * φ0[16] / ρ) + A[4] * Math.Sin(8 * φ0[16] / ρ) + A[5] * Math.Sin(10 * φ0[16] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[17] / ρ + A[1] * Math.Sin(2 * φ0[17] / ρ) + A[2] * Math.Sin(4 * φ0[17] / ρ) + A[3] * Math.Sin(6 * φ0[17] / ρ) + A[4] * Math.Sin(8 * φ0[17] / ρ) + A[5] * Math.Sin(10 * φ0[17] / ρ)),
                                    6366807.912604471 * (A[0] * φ0[18] / ρ + A[1] * Math.Sin(2 * φ0[18] / ρ) + A[2] * Math.Sin(4 * φ0[18] / ρ) + A[3] * Math.Sin(6 * φ0[18] / ρ) + A[4] * Math.Sin(8 * φ0[18] / ρ) + A[5] * Math.Sin(10 * φ0[18] / ρ)),
                                    };

        /// <summary>
        /// Does nothing, since all data and methods are static.
        /// </summary>
        public CordinateTransform()
        {

        }

        /// <summary>
        /// Earth Corrdinate to UTM Corrdinate..
        /// </summary>
        /// <param name="φ">latitude</param>
        /// <param name="λ">longitude</param>
        /// <param name="CS">Corrdinate System</param>
        /// <param name="x">Transformed X, northward from the zone origin.</param>
        /// <param name="y">Transformed Y, eastward from the zone origin.</param>
        public static void Transform(double φ, double λ, int CS, ref double x, ref double y)
        {
            // The offset from the zone's central meridian stays in degrees because the private cos
            // and sin helpers convert it; for λ = 140 and CS = 9 it is about −0.8333°.
            double cosλλ0 = cos(λ - λ0[CS]);
            double sinλλ0 = sin(λ - λ0[CS]);
            // 2√n/(1+n) equals the first eccentricity, so t is the tangent of the conformal
            // latitude. At φ = 0 it is 0.
            double t = Math.Sinh(atanh(sin(φ)) - 2 * Math.Sqrt(n) / (1 + n) * atanh(2 * Math.Sqrt(n) / (1 + n) * sin(φ)));
            // Equals 1 / cos of the conformal latitude, which keeps sinλλ0 / t_ below 1 in
            // magnitude as atanh needs.
            double t_ = Math.Sqrt(1 + t * t);
            // Math.Atan, not Atan2, is used, so the quadrant comes from the sign of t over cosλλ0.
            // When λ equals λ0 this is just the conformal latitude in radians.
            double ξ1d = Math.Atan(t / cosλλ0);
            // Zero on the central meridian; it grows with the longitude offset and becomes
            // infinite only if the atanh argument reaches ±1.
            double η1d = atanh(sinλλ0 / t_);

            // Subtracting S_[CS] measures x from the zone origin's latitude. x takes the ξ term and
            // y the η term.
            x = A_ * (ξ1d + tempforx(ξ1d, η1d)) - S_[CS];
            // On the central meridian η1d is 0, every sinh term in tempfory is 0, and y comes out
            // exactly 0.
            y = A_ * (η1d + tempfory(ξ1d, η1d));
        }

        /// <summary>
        /// Returns the sum over i = 1..5 of α[i−1]·sin(2iζ)·cosh(2iη); ζ receives ξ1d.
        /// </summary>
        private static double tempforx(double ζ, double η)
        {
            double result = 0;
            // The bound of 6 matches the five entries of α; a higher bound would index past its
            // end.
            for (int i = 1; i < 6; i++)
            {
                // When η is 0, cosh is 1 and the term reduces to α·sin(2iζ).
                result += α[i - 1] * Math.Sin(2*i * ζ) * Math.Cosh(2*i * η);
            }
            return result;
        }

        /// <summary>
        /// The y counterpart of tempforx, using cos(2iζ)·sinh(2iη) for i = 1..5. Each term is 0
        /// when η is 0.
        /// </summary>
        private static double tempfory(double ζ, double η)
        {
            double result = 0;
            for (int i = 1; i < 6; i++)
            {
                // Indexing and loop bound follow the same rule as tempforx.
                result += α[i - 1] * Math.Cos(2 * i * ζ) * Math.Sinh(2 * i * η);
            }
            return result;
        }

        /// <summary>
        /// 角度に変換して計算
        /// </summary>
        private static double cos(double λ)
        {
            // Takes degrees, unlike Math.Cos, so Transform can pass angles straight from its
            // inputs and λ0.
            return Math.Cos(λ * Math.PI / 180);
        }

        /// <summary>
        /// 角度に変換して計算
        /// </summary>
        private static double sin(double λ)
        {
            // Takes degrees as well; sin(90) returns 1.
            return Math.Sin(λ * Math.PI / 180);
        }

        /// <summary>
        /// Inverse hyperbolic tangent from the log formula, valid for |x| &lt; 1: atanh(0.5) =
        /// 0.5·ln 3 ≈ 0.5493. At x = 1 the division by zero gives +∞, and beyond ±1 the log of a
        /// negative gives NaN.
        /// </summary>
        private static double atanh(double x)
        {
            return 0.5 * Math.Log((1.0 + x) / (1.0 - x));
        }
    }
}
