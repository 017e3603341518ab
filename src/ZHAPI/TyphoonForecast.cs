/*
 * Reads official forecasts from T_TYFORECAST and ensemble forecasts from ECEPPoint, and lets a
 * forecaster publish a forecast. The ensemble queries load all of a typhoon's points once through
 * GetECEPPoints, then group them in memory by model, run time and member through ByKey. Official
 * forecasts are keyed by issuer (ISSUETYPE). Forecast hour 0 serves as the actual position
 * elsewhere, so hour 0 is excluded here when listing issuers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 台风预报
    /// </summary>
    public static class TyphoonForecast
    {
        /// <summary>
        /// 各台在 dt 及之前最新一次发布的预报，按预报时效排序；没有预报的台不列出
        /// </summary>
        public static SerializableDictionary<string, T_TYFORECAST[]> GetTyphoonForecast(int tcidx, DateTime dt, string[] issueType)
        {
            var result = new SerializableDictionary<string, T_TYFORECAST[]>();
            foreach (string type in issueType)
            {
                // The subquery picks each issuer's own latest ISSUEDATE at or before dt. Runs at
                // 00:00 and 06:00 with dt 05:00 give the 00:00 run, and different issuers may come
                // from different times.
                T_TYFORECAST[] rows = T_TYFORECAST.Tunnel.getList("TCIDX=:tcidx AND ISSUETYPE=:type AND ISSUEDATE=(SELECT max(ISSUEDATE) FROM T_TYFORECAST WHERE TCIDX=:tcidx AND ISSUETYPE=:type AND ISSUEDATE<=:dt)", "*",
                    new[] { new OracleParameter(":tcidx", tcidx), new OracleParameter(":type", type), new OracleParameter(":dt", dt) }, "FORECASTHOUR").ToArray();
                // An issuer with no run up to dt gets no key, so a requested type can be missing
                // from the result.
                if (rows.Length > 0) result[type] = rows;
            }
            return result;
        }

        /// <summary>
        /// 去年的预报评分
        /// </summary>
        public static List<T_TYSCORESTAT> GetLastYearTYSCORESTAT(string issueType)
        {
            // The year comes from the server clock at call time, so the answer changes when the
            // year turns over.
            return T_TYSCORESTAT.Tunnel.getList("YEAR=:year AND ISSUETYPE=:type", "*",
                new[] { new OracleParameter(":year", DateTime.Now.Year - 1), new OracleParameter(":type", issueType) }, "FORECASTHOUR");
        }

        public static List<T_TYFORECAST> GetHistoryForecast(int tcidx, string issuer, DateTime? minIssuedate)
        {
            // The :minIssuedate parameter is always passed, but only the added clause refers to
            // it. Rows are ordered by run, then by hour.
            return T_TYFORECAST.Tunnel.getList("TCIDX=:tcidx AND ISSUETYPE=:issuer" + (minIssuedate.HasValue ? " AND ISSUEDATE>=:minIssuedate" : ""), "*",
                new[] { new OracleParameter(":tcidx", tcidx), new OracleParameter(":issuer", issuer), new OracleParameter(":minIssuedate", minIssuedate) }, "ISSUEDATE, FORECASTHOUR");
        }

        /// <summary>
        /// 集合预报按成员分组，成员内按时效排序
        /// </summary>
        private static SerializableDictionary<string, List<ECEPPoint>> ByKey(IEnumerable<ECEPPoint> points, Func<ECEPPoint, string> key)
        {
            var result = new SerializableDictionary<string, List<ECEPPoint>>();
            foreach (var g in points.GroupBy(key))
                result[g.Key] = g.OrderBy(p => p.FORECASTHOUR).ToList();
            return result;
        }

        private static List<ECEPPoint> GetECEPPoints(int tcidx)
        {
            return ECEPPoint.Tunnel.getList("TCIDX=:tcidx", "*", new[] { new OracleParameter(":tcidx", tcidx) }, "ISSUEDATE, MODEL, MEMBER, FORECASTHOUR");
        }

        /// <summary>
        /// 各模式最新一次起报的全部点
        /// </summary>
        public static SerializableDictionary<string, List<ECEPPoint>> GetInitModelForecast(int tcidx)
        {
            var all = GetECEPPoints(tcidx);
            // This finds the latest run time for each model, and the filter then keeps only that
            // run. Grouping by model alone puts every member of the run in one list, sorted by
            // forecast hour only.
            var latest = all.GroupBy(p => p.MODEL).ToDictionary(g => g.Key, g => g.Max(p => p.ISSUEDATE));
            return ByKey(all.Where(p => p.ISSUEDATE == latest[p.MODEL]), p => p.MODEL);
        }

        /// <summary>
        /// 该模式在 date 及之前最新一次起报，按成员分组；没有时返回 null
        /// </summary>
        public static EcepQueryResult GetECEPForecast(int tcidx, DateTime date, string model)
        {
            var runs = GetECEPPoints(tcidx).Where(p => p.MODEL == model && p.ISSUEDATE <= date).ToList();
            if (runs.Count == 0) return null;
            DateTime last = runs.Max(p => p.ISSUEDATE);
            return new EcepQueryResult { ISSUEDATE = last, MEMBERS = ByKey(runs.Where(p => p.ISSUEDATE == last), p => p.MEMBER) };
        }

        /// <summary>
        /// 每次起报（各模式）一个按成员分组的字典，按时间排序
        /// </summary>
        public static List<Dictionary<string, List<ECEPPoint>>> GetECEPForecast(int tcidx)
        {
            // Each pair of run time and model becomes one dictionary keyed by member. The pair
            // itself is dropped, so run and model are known only from the points inside. Groups
            // follow the query's order of ISSUEDATE then MODEL.
            return GetECEPPoints(tcidx).GroupBy(p => new { p.ISSUEDATE, p.MODEL })
                .Select(g => (Dictionary<string, List<ECEPPoint>>)ByKey(g, p => p.MEMBER)).ToList();
        }

        public static T_TYFORECAST_GRID GridForecast(int xIndex, int yIndex)
        {
            return T_TYFORECAST_GRID.Tunnel.getModel("XINDEX=:x AND YINDEX=:y", new OracleParameter(":x", xIndex), new OracleParameter(":y", yIndex));
        }

        /// <summary>
        /// 日本该次发布的预报点及其概率圆半径
        /// </summary>
        public static List<object> GetRJTDciricle(int tcidx, DateTime issuedate)
        {
            return T_TYFORECAST.Tunnel.getList("TCIDX=:tcidx AND ISSUETYPE='RJTD' AND ISSUEDATE=:issuedate", "*",
                new[] { new OracleParameter(":tcidx", tcidx), new OracleParameter(":issuedate", issuedate) }, "FORECASTHOUR").Cast<object>().ToList();
        }

        public static List<string> GetForcastIssuetype(int tcidx)
        {
            // Hours above 0 keep issuers that forecast ahead, unlike GetTyphoonActualIssuerList,
            // which lists issuers with hour-0 rows.
            return T_TYFORECAST.Tunnel.getList("TCIDX=:tcidx AND FORECASTHOUR>0", "DISTINCT ISSUETYPE",
                new[] { new OracleParameter(":tcidx", tcidx) }, "ISSUETYPE").Select(t => t.ISSUETYPE).ToList();
        }

        /// <summary>
        /// 该台每次发布一项
        /// </summary>
        public static ECForecatValue[] getAllECForeCast(int tcidx, string issuetype)
        {
            // GetHistoryForecast sorts by ISSUEDATE then FORECASTHOUR, so the groups come oldest
            // run first and each POINTS array is in hour order.
            return GetHistoryForecast(tcidx, issuetype, null).GroupBy(t => t.ISSUEDATE)
                .Select(g => new ECForecatValue { ISSUEDATE = g.Key, POINTS = g.ToArray() }).ToArray();
        }

        /// <summary>
        /// 预报员发布预报：forcastJson 为 {FORECASTHOUR, LONGITUDE, LATITUDE, WIND, AIRPRESSURE} 列表，
        /// 以用户名为 ISSUETYPE 替换该台风该次发布
        /// </summary>
        public static string PublicTyphoonForcastInfoList(string user, string passwd, string tcno, DateTime issuedate, string forcastJson)
        {
            string login = UserLogin.TaifengLogin(user, passwd);
            if (login != "OK") return login;
            T_TYPHOON typhoon = T_TYPHOON.Tunnel.getModel("TCNO=:tcno", new OracleParameter(":tcno", tcno));
            if (typhoon == null) return "台风编号不存在";
            // The earlier run by the same user, typhoon and time is deleted first, so publishing
            // again replaces it. Publishing hours 0 and 24 and then 48 leaves only 48.
            T_TYFORECAST.Tunnel.Delete("TCIDX=:tcidx AND ISSUETYPE=:type AND ISSUEDATE=:issuedate", null,
                new OracleParameter(":tcidx", typhoon.TCIDX), new OracleParameter(":type", user), new OracleParameter(":issuedate", issuedate));
            // TCIDX, ISSUETYPE and ISSUEDATE from the JSON are overwritten, so every point joins
            // this user's run whatever the JSON says.
            foreach (T_TYFORECAST point in JsonConvert.DeserializeObject<List<T_TYFORECAST>>(forcastJson))
            {
                point.TCIDX = typhoon.TCIDX;
                point.ISSUETYPE = user;
                point.ISSUEDATE = issuedate;
                T_TYFORECAST.Tunnel.Add(point);
            }
            return "OK";
        }
    }
}
