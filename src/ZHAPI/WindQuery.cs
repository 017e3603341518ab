/*
 * Estimates the wind at one station along a typhoon's positions from its grade, using the station
 * coordinates in T_OBTCODE_ZH.
 */
using System;
using System.Linq;
using DAL;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;

namespace ZHAPI.AWS
{
    /// <summary>
    /// 站点风速估算
    /// </summary>
    public static class WindQuery
    {
        /// <summary>
        /// 兰金涡旋：最大风速取该等级风速区间的中值，最大风速半径 50 公里；
        /// 返回台风在 center 及 path 各点时站点的风速（m/s）
        /// </summary>
        public static float[] CalculateOBTWind(string obtId, string tcLevel, double[] center, double[][] path)
        {
            T_OBTCODE_ZH station = T_OBTCODE_ZH.Tunnel.getModel("OBTID=:obtId", new OracleParameter(":obtId", obtId));
            int level = Array.IndexOf(TyphoonActual.Levels, tcLevel);
            // tcLevel must be one of Levels. TY gives vmax (32.7+41.5)/2 = 36.1 m/s, and SuperTY
            // uses 61.0 as its top.
            double vmax = (TyphoonActual.LevelBounds[level] + TyphoonActual.LevelBounds[level + 1]) / 2, radius = 50;
            return new[] { center }.Concat(path).Select(p =>
            {
                double r = Coordinate.Distance(p[0], p[1], station.LONGITUDE, station.LATITUDE);
                // Inside 50 km the speed rises linearly from 0, and beyond that it falls as
                // (50/r)^0.6. At 100 km a 36.1 m/s peak gives about 23.8 m/s.
                return (float)(r <= radius ? vmax * r / radius : vmax * Math.Pow(radius / r, 0.6));
            }).ToArray();
        }
    }
}
