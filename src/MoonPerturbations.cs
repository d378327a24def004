/*
 * Computes correction terms in degrees for the Moon's longitude and latitude from the time
 * argument d. Each public method rebuilds the Sun's and Moon's orbital elements, each linear in d,
 * and then sums a few sine terms of the angles derived from them.
 */
using System;

namespace PlanetFinder
{
    public class MoonPerturbations
    {
        public static double moonLongitudeCorrectionDegrees(double d)
        {
            double N, w, M;
            double N1, w1, M1;

            sunNwM(out N, out w, out M, d); // Longitude of the Sun's ascending node and M
            moonNwM(out N1, out w1, out M1, d); // Longitude of the Moon's ascending node

            // The Sun's node is fixed at zero, so L is just M + w. Angles are never reduced to
            // 0..360, which does not change the result because sind is periodic. At d = 0, L =
            // 638.9874, L1 = 558.5516 and D = -80.4358.
            double L = M + w + N;
            double L1 = M1 + w1 + N1;
            double D = L1 - L;
            double dLongitude = -1.274 * sind(M1 - 2 * D) + 0.658 * sind(2 * D) - 0.186 * sind(M);

            return dLongitude;
        }

        public static double moonLatitudeCorrectionDegrees(double d)
        {
            double N, w, M;
            double N1, w1, M1;

            sunNwM(out N, out w, out M, d); // Longitude of the Sun's ascending node and M
            moonNwM(out N1, out w1, out M1, d); // Longitude of the Moon's ascending node

            double L = M + w + N;
            double L1 = M1 + w1 + N1;
            double F = L1 - N1;
            double D = L1 - L;
            double dLatitude = -0.173 * sind(F - 2 * D) - 0.055 * sind(M1 - F - 2 * D) - 0.046 * sind(M1 + F - 2 * D);
            return dLatitude;
        }

        private static void sunNwM(out double n, out double w, out double m, double d)
        {
            n = 0.0;
            w = 282.9404 + 4.70935E-5 * d;
            m = 356.0470 + 0.9856002585 * d;
        }

        private static void moonNwM(out double n, out double w, out double m, double d)
        {
            n = 125.1228 - 0.0529538083 * d;
            w = 318.0634 + 0.1643573223 * d;
            m = 115.3654 + 13.0649929509 * d;
        }

        private static double sind(double x)
        {
            // Converts degrees to radians before calling Math.Sin, so sind(90) = 1 and sind(450) =
            // 1.
            return Math.Sin((x * Math.PI) / 180.0);
        }
    }
}
