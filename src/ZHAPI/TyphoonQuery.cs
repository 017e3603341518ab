/*
 * Builds typhoon summaries from the typhoon table and one source's track, then filters them by
 * recency, year, name or map region. Every query goes through Query, which supplies :source,
 * orders by start time and sets the grade from the peak wind. The region search also loads all
 * tracks once and tests the points in memory.
 */
using System.Collections.Generic;
using System.Linq;
using DAL;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 台风查询
    /// </summary>
    public static class TyphoonQuery
    {
        /// <summary>
        /// 台风基本信息：起止时间、最大风速取自该来源的路径（参数 :source）
        /// </summary>
        private static readonly OracleTunnel<TyphoonBasicInfo> basicInfo = new OracleTunnel<TyphoonBasicInfo>(
            "(SELECT t.TCIDX, t.TCNO, t.CNAME, t.ENAME, min(w.ISSUEDATE) STARTTIME, max(w.ISSUEDATE) ENDTIME, max(w.WIND) WINDSPEED"
            + " FROM T_TYPHOON t JOIN WINDTRACK w ON w.TCIDX=t.TCIDX WHERE w.SOURCE=:source GROUP BY t.TCIDX, t.TCNO, t.CNAME, t.ENAME) b");

        internal static List<TyphoonBasicInfo> Query(int source, string where, params OracleParameter[] paras)
        {
            // The caller's condition applies to the summary subquery b, so it may name STARTTIME,
            // ENDTIME or WINDSPEED; :source is appended to fill the placeholder inside the
            // subquery.
            List<TyphoonBasicInfo> list = basicInfo.getList(where, "*", paras.Concat(new[] { new OracleParameter(":source", source) }).ToArray(), "STARTTIME");
            // A peak of 45 m/s reaches 41.5, so it gives STY.
            list.ForEach(t => t.TCLEVEL = TyphoonActual.GetLevel(t.WINDSPEED));
            return list;
        }

        /// <summary>
        /// 当前台风：末点在全表最新路径点 24 小时以内
        /// </summary>
        public static TyphoonBasicInfo[] GetLastTyphoon()
        {
            // Source 0 is always used. The 24-hour window is counted back from the newest point of
            // any source in WINDTRACK, not from the clock.
            return Query(0, "ENDTIME >= (SELECT max(ISSUEDATE) FROM WINDTRACK) - interval '24 hours'").ToArray();
        }

        public static List<TyphoonBasicInfo> GetTyphoonBasicInfo(int source, int year)
        {
            return Query(source, "extract(year from STARTTIME)=:year", new OracleParameter(":year", year));
        }

        /// <summary>
        /// 编号相等，或中文名、英文名（不分大小写）包含
        /// </summary>
        public static List<TyphoonBasicInfo> GetTyphoonByName(int source, string tcnoOrName)
        {
            // The same text is tried as an exact number and as a substring, and any % or _ inside
            // it acts as a LIKE wildcard.
            return Query(source, "TCNO=:tcno OR CNAME LIKE :name OR upper(ENAME) LIKE upper(:name)",
                new OracleParameter(":tcno", tcnoOrName), new OracleParameter(":name", "%" + tcnoOrName + "%"));
        }

        /// <summary>
        /// 射线法判断点是否在多边形（取第一个环）内
        /// </summary>
        private static bool InPolygon(double[][][] polygon, WINDTRACK p)
        {
            double[][] ring = polygon[0];
            bool inside = false;
            // j trails i by one, starting at the last vertex, so every edge, including the closing
            // one, is tested once. A crossing counts when the edge spans the point's latitude east
            // of the point, and an odd count means inside. Vertices are [longitude, latitude].
            for (int i = 0, j = ring.Length - 1; i < ring.Length; j = i++)
            {
                if ((ring[i][1] > p.LATITUDE) != (ring[j][1] > p.LATITUDE)
                    && p.LONGITUDE < (ring[j][0] - ring[i][0]) * (p.LATITUDE - ring[i][1]) / (ring[j][1] - ring[i][1]) + ring[i][0])
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// 按区域查询：regionType 0 路径经过，1 生成于，2 消亡于；所有区域都须满足
        /// </summary>
        public static List<TyphoonBasicInfo> GetTyphoonByGeometry(int source, double[][][][] region, int[] regionType, int[] years, int[] months, string[] level)
        {
            ILookup<int, WINDTRACK> routes = TyphoonActual.GetAllRoutes(source);
            // A null or empty years, months or level means no filter, and a month matches on
            // either the start or the end. Each region pairs with the regionType at the same
            // index, and a null region passes every typhoon.
            return Query(source, null).Where(t =>
                (years == null || years.Length == 0 || years.Contains(t.StartTime.Year))
                && (months == null || months.Length == 0 || months.Contains(t.StartTime.Month) || months.Contains(t.EndTime.Month))
                && (level == null || level.Length == 0 || level.Contains(t.TCLEVEL))
                && (region ?? new double[0][][][]).Select((r, i) =>
                    regionType[i] == 0 ? routes[t.TCIDX].Any(p => InPolygon(r, p))
                    : InPolygon(r, regionType[i] == 1 ? routes[t.TCIDX].First() : routes[t.TCIDX].Last())).All(b => b)).ToList();
        }
    }
}
