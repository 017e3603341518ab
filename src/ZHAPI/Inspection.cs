/*
 * Compares issuers' typhoon track forecasts for one year. GetTcidxCombinIssuetype picks the
 * typhoons that every chosen issuer forecast. GetPositionalErrorByIssuetype then averages, per
 * issuer and lead-time range, the position errors that OffsetAnalysis computes against the
 * observed track.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 预报检验
    /// </summary>
    public static class Inspection
    {
        /// <summary>
        /// 各台对这些台风的预报在每个时效区间 [lo, hi] 的平均距离误差（公里），没有时为 null
        /// </summary>
        public static Dictionary<string, double?[]> GetPositionalErrorByIssuetype(int year, int[] tcidx, string[] issuetype, int[][] hourRange)
        {
            // The window covers the whole year, up to its last tick.
            DateTime start = new DateTime(year, 1, 1);
            var offsets = tcidx.Select(t => OffsetAnalysis.GetTyphoonLastOffset(t, issuetype, start, start.AddYears(1).AddTicks(-1))).ToList();
            return issuetype.ToDictionary(type => type, type =>
            {
                // Pools every lead hour of every typhoon into one list for this issuer. o[type]
                // always exists because each offset result has an entry per requested issuer.
                List<OFFSETAnalysis> all = offsets.SelectMany(o => o[type].Values.SelectMany(v => v)).ToList();
                // Each range is inclusive, from r[0] to r[1], and an empty range averages to null.
                // For example, ranges {0,0} and {12,24} give two values, the second pooling hours
                // 12 to 24. issuetype entries must be distinct for ToDictionary.
                return hourRange.Select(r => all.Where(o => o.FORECASTHOUR >= r[0] && o.FORECASTHOUR <= r[1]).Select(o => (double?)o.DISTANCE).Average()).ToArray();
            });
        }

        /// <summary>
        /// 当年被所有这些台都预报过的台风
        /// </summary>
        public static List<int> GetTcidxCombinIssuetype(int year, string[] issuetype)
        {
            // Reads each distinct typhoon–issuer pair of the year, groups by typhoon, and keeps a
            // typhoon only if every requested issuer appears. An empty issuetype keeps every
            // typhoon forecast that year.
            return T_TYFORECAST.Tunnel.getList("extract(year from ISSUEDATE)=:year", "DISTINCT TCIDX, ISSUETYPE", new OracleParameter(":year", year))
                .GroupBy(t => t.TCIDX).Where(g => issuetype.All(type => g.Any(t => t.ISSUETYPE == type))).Select(g => g.Key).OrderBy(i => i).ToList();
        }
    }
}
