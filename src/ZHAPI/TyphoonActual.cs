/*
 * Turns wind speeds into a typhoon grade and a Beaufort scale, and reads actual tracks, wind radii
 * and hour-0 forecast rows for other classes. TyphoonEditor and TyphoonQuery use GetLevel,
 * WindQuery reads Levels and LevelBounds directly, and TyphoonBrother and TyphoonQuery search over
 * the GetAllRoutes lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;

namespace ZHAPI
{
    /// <summary>
    /// 台风实况
    /// </summary>
    public static class TyphoonActual
    {
        /// <summary>
        /// 各等级风速下限（m/s），最后一项只用于求超强台风的中值
        /// </summary>
        internal static readonly double[] LevelBounds = { 10.8, 17.2, 24.5, 32.7, 41.5, 51.0, 61.0 };
        /// <summary>
        /// Levels[i] is the grade whose lower bound is LevelBounds[i]; WindQuery relies on this
        /// pairing of indexes.
        /// </summary>
        internal static readonly string[] Levels = { "TD", "TS", "STS", "TY", "STY", "SuperTY" };
        private static readonly double[] ScaleBounds = { 0.3, 1.6, 3.4, 5.5, 8.0, 10.8, 13.9, 17.2, 20.8, 24.5, 28.5, 32.7, 37.0, 41.5, 46.2, 51.0, 56.1 };

        /// <summary>
        /// 按最大风速求台风等级（中国气象局标准）
        /// </summary>
        public static string GetLevel(double wind)
        {
            // The index is the number of bounds from 17.2 to 51.0 that the wind reaches, giving 0
            // to 5. Wind 33 reaches 17.2, 24.5 and 32.7, so index 3 is TY. Winds below 10.8 still
            // give TD.
            return Levels[LevelBounds.Skip(1).Take(5).Count(b => wind >= b)];
        }

        /// <summary>
        /// 按风速求蒲福风级
        /// </summary>
        public static int GetScale(double wind)
        {
            // The result runs from 0 to 17. Wind 20 reaches the eight bounds up to 17.2, so it
            // gives scale 8, and wind 33 gives 12.
            return ScaleBounds.Count(b => wind >= b);
        }

        public static List<WINDTRACK> GetTyphoonRouteInfo(int source, int tcidx)
        {
            return WINDTRACK.Tunnel.getList("SOURCE=:source AND TCIDX=:tcidx", "*",
                new[] { new OracleParameter(":source", source), new OracleParameter(":tcidx", tcidx) }, "ISSUEDATE");
        }

        /// <summary>
        /// 某来源全部台风的路径，按台风分组、按时间排序
        /// </summary>
        internal static ILookup<int, WINDTRACK> GetAllRoutes(int source)
        {
            // Only the columns the geometry code needs are read, in time order, so each lookup
            // group keeps its track order; a TCIDX with no points gives an empty group.
            return WINDTRACK.Tunnel.getList("SOURCE=:source", "TCIDX,ISSUEDATE,LONGITUDE,LATITUDE",
                new[] { new OracleParameter(":source", source) }, "ISSUEDATE").ToLookup(t => t.TCIDX);
        }

        public static WINDRADII GetWindRadii(int tcidx, DateTime issuedate)
        {
            return WINDRADII.Tunnel.getModel("TCIDX=:tcidx AND ISSUEDATE=:issuedate",
                new OracleParameter(":tcidx", tcidx), new OracleParameter(":issuedate", issuedate));
        }

        public static List<string> GetTyphoonActualIssuerList(int tcidx)
        {
            return T_TYFORECAST.Tunnel.getList("TCIDX=:tcidx AND FORECASTHOUR=0", "DISTINCT ISSUETYPE",
                new[] { new OracleParameter(":tcidx", tcidx) }, "ISSUETYPE").Select(t => t.ISSUETYPE).ToList();
        }

        public static List<T_TYFORECAST> GetActualRouteByIssuerType(int tcidx, string issuer)
        {
            return T_TYFORECAST.Tunnel.getList("TCIDX=:tcidx AND FORECASTHOUR=0 AND ISSUETYPE=:issuer", "*",
                new[] { new OracleParameter(":tcidx", tcidx), new OracleParameter(":issuer", issuer) }, "ISSUEDATE");
        }
    }
}
