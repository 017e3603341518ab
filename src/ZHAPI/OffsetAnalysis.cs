/*
 * For one typhoon, pairs each issuer's forecast points with the observed track point at the
 * forecast's valid time and records the distance between them. Results are grouped by issuer, then
 * by lead hour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 预报偏差分析
    /// </summary>
    public static class OffsetAnalysis
    {
        /// <summary>
        /// 各台在 [start, end] 发布的预报点与其有效时刻实况（来源 0）的距离，按时效分组
        /// </summary>
        public static Dictionary<string, Dictionary<string, List<OFFSETAnalysis>>> GetTyphoonLastOffset(int tcidx, string[] issuer, DateTime start, DateTime end)
        {
            // Observed points from source 0, keyed by time; ToDictionary throws if two share an
            // ISSUEDATE.
            Dictionary<DateTime, WINDTRACK> track = TyphoonActual.GetTyphoonRouteInfo(0, tcidx).ToDictionary(t => t.ISSUEDATE);
            var result = new Dictionary<string, Dictionary<string, List<OFFSETAnalysis>>>();
            foreach (string type in issuer)
            {
                var hours = new Dictionary<string, List<OFFSETAnalysis>>();
                // Forecasts issued after end are dropped here.
                foreach (T_TYFORECAST f in TyphoonForecast.GetHistoryForecast(tcidx, type, start).Where(f => f.ISSUEDATE <= end))
                {
                    WINDTRACK actual;
                    // Needs an exact time match: a forecast issued at 08:00 with hour 24 is
                    // compared with the track point at 08:00 the next day. Points with no such
                    // observation are skipped.
                    if (!track.TryGetValue(f.ISSUEDATE.AddHours(f.FORECASTHOUR), out actual)) continue;
                    // The lead hour as text, for example "24", is the inner dictionary key.
                    string key = f.FORECASTHOUR.ToString();
                    if (!hours.ContainsKey(key)) hours[key] = new List<OFFSETAnalysis>();
                    hours[key].Add(new OFFSETAnalysis { ISSUEDATE = f.ISSUEDATE, FORECASTHOUR = f.FORECASTHOUR, DISTANCE = Coordinate.Distance(f.LONGITUDE, f.LATITUDE, actual.LONGITUDE, actual.LATITUDE) });
                }
                // Every issuer gets an entry, even an empty one, which Inspection relies on when
                // indexing by issuer.
                result[type] = hours;
            }
            return result;
        }
    }
}
