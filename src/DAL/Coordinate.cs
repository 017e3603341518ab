/*
 * Converts longitude and latitude into pixel positions inside a bounding box and measures the
 * great-circle distance between two points. Each method stands alone and no state is shared.
 */
using System;

namespace DAL
{
    /// <summary>
    /// 经纬度与屏幕坐标、距离
    /// </summary>
    public static class Coordinate
    {
        public static int Longitude2screentX(double lng, double minLng, double maxLng, int width)
        {
            // Linear scale: minLng maps to 0 and maxLng maps to width. For example, lng 115 in the
            // range 110–120 with width 800 gives 400. The int cast truncates toward zero.
            return (int)((lng - minLng) / (maxLng - minLng) * width);
        }

        private static double Mercator(double lat)
        {
            // Takes degrees: lat*PI/360 is half the latitude in radians, so this gives
            // ln(tan(π/4+φ/2)).
            return Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360));
        }

        /// <summary>
        /// Web 墨卡托投影，maxLat 处 y 为 0
        /// </summary>
        public static int Latitude2screentY(double lat, double minLat, double maxLat, int height)
        {
            // Y grows southward: maxLat gives 0 and minLat gives height. Unlike X, the spacing
            // between them is not linear in latitude.
            return (int)((Mercator(maxLat) - Mercator(lat)) / (Mercator(maxLat) - Mercator(minLat)) * height);
        }

        /// <summary>
        /// 两点大圆距离（公里）
        /// </summary>
        public static double Distance(double lng1, double lat1, double lng2, double lat2)
        {
            double rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2)
                + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lng2 - lng1) * rad / 2), 2);
            // Haversine formula on a sphere of radius 6371 km.
            return 2 * 6371.0 * Math.Asin(Math.Sqrt(a));
        }
    }
}
