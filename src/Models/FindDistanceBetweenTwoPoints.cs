/*
 * Computes the haversine distance between two points given in degrees and returns it as text, with
 * the duration always set to zero.
 */
using System;

namespace Allarel.Models
{
    /// <summary>
    /// Straight-line (great-circle) distance between two latitude/longitude points, in miles.
    /// </summary>
    public static class FindDistanceBetweenTwoPoints
    {
        /// <summary>
        /// Mean Earth radius in miles; the result is in whatever unit this constant uses.
        /// </summary>
        private const double EarthRadiusMiles = 3958.8;

        public static ReturnDetailStoreDistanceMiles GetStoreDurationDistance(double _fromLat, double _fromLong, double _toLat, double _toLong)
        {
            ReturnDetailStoreDistanceMiles _objReturn = new ReturnDetailStoreDistanceMiles();
            double _dLat = ToRadians(_toLat - _fromLat);
            double _dLong = ToRadians(_toLong - _fromLong);
            // Example: from (0,0) to (0,1), dLat is 0 and dLong is about 0.017453 rad, so a is
            // about 7.615e-5, c is about 0.017453, and the distance is about 69.09 miles.
            double _a = Math.Sin(_dLat / 2) * Math.Sin(_dLat / 2) +
                        Math.Cos(ToRadians(_fromLat)) * Math.Cos(ToRadians(_toLat)) *
                        Math.Sin(_dLong / 2) * Math.Sin(_dLong / 2);
            // atan2 form of the central angle in radians; it stays defined as a approaches 1 for
            // nearly antipodal points.
            double _c = 2 * Math.Atan2(Math.Sqrt(_a), Math.Sqrt(1 - _a));
            double _miles = EarthRadiusMiles * _c;

            // Rounded to two decimals, then formatted with the current culture's decimal
            // separator.
            _objReturn.Distance = Convert.ToString(Math.Round(_miles, 2));
            // No travel time is computed, so Duration is always "0".
            _objReturn.Duration = "0";
            return _objReturn;
        }

        private static double ToRadians(double _degree)
        {
            return _degree * Math.PI / 180.0;
        }
    }
}
