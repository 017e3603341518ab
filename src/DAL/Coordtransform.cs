/*
 * Shifts a WGS-84 position into GCJ-02 by adding an empirical offset. Two polynomial-plus-sine
 * series give raw offsets around the reference point (105, 35). wgs84togcj02 then scales them into
 * degrees using latitude-dependent radii built from a and ee. The offset is applied to every
 * input, wherever it lies.
 */
using System;

namespace DAL
{
    /// <summary>
    /// WGS-84 转 GCJ-02（公开的偏移公式）
    /// </summary>
    public static class Coordtransform
    {
        /// <summary>
        /// Used as the ellipsoid radius, and together with ee as its squared eccentricity, in the
        /// radius-of-curvature terms of wgs84togcj02.
        /// </summary>
        private const double a = 6378245.0;
        private const double ee = 0.00669342162296594323;

        /// <summary>
        /// x is longitude minus 105 and y is latitude minus 35. The result is a raw offset that
        /// wgs84togcj02 turns into degrees.
        /// </summary>
        private static double TransformLat(double x, double y)
        {
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(y * Math.PI) + 40.0 * Math.Sin(y / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(y / 12.0 * Math.PI) + 320 * Math.Sin(y * Math.PI / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        private static double TransformLng(double x, double y)
        {
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(x * Math.PI) + 40.0 * Math.Sin(x / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(x / 12.0 * Math.PI) + 300.0 * Math.Sin(x / 30.0 * Math.PI)) * 2.0 / 3.0;
            return ret;
        }

        /// <returns>{ 经度, 纬度 }</returns>
        public static double[] wgs84togcj02(double lat, double lng)
        {
            // Both series take the same shifted pair (lng−105, lat−35), even though the parameters
            // arrive latitude first.
            double dlat = TransformLat(lng - 105.0, lat - 35.0);
            double dlng = TransformLng(lng - 105.0, lat - 35.0);
            double radlat = lat / 180.0 * Math.PI;
            double magic = 1 - ee * Math.Sin(radlat) * Math.Sin(radlat);
            double sqrtmagic = Math.Sqrt(magic);
            // Divides by the meridian radius a(1−ee)/magic^1.5 times π/180, turning the raw
            // northward offset into degrees. The next line does the same for longitude with
            // a/√magic scaled by cos(lat).
            dlat = (dlat * 180.0) / ((a * (1 - ee)) / (magic * sqrtmagic) * Math.PI);
            dlng = (dlng * 180.0) / (a / sqrtmagic * Math.Cos(radlat) * Math.PI);
            // The order is reversed from the parameters: longitude first, then latitude.
            return new double[] { lng + dlng, lat + dlat };
        }
    }
}
