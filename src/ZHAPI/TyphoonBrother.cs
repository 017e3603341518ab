/*
 * Finds typhoons whose tracks resemble a given one. All tracks of the source are loaded once as a
 * lookup, and every other typhoon that TyphoonQuery returns is scored by point-to-point distance.
 * Matches are then sorted by score or by start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI.Typhoon
{
    /// <summary>
    /// 相似路径台风
    /// </summary>
    public class TyphoonBrother
    {
        /// <summary>
        /// 经纬度偏差（两者取大）
        /// </summary>
        private static double Gap(WINDTRACK a, WINDTRACK b)
        {
            // This is the larger of the two degree differences: (113, 22) and (114, 22.5) give 1.
            return Math.Max(Math.Abs(a.LONGITUDE - b.LONGITUDE), Math.Abs(a.LATITUDE - b.LATITUDE));
        }

        /// <summary>
        /// 路径在本台风每个点 maxGap 度以内经过的其它台风；samelnglat 为 1 时末点也须在 maxGap 以内；
        /// sortBy 0 按平均偏差由小到大，否则按生成时间由新到旧
        /// </summary>
        public TyphoonBasicInfo[] GetTyphoonBrother(int source, int tcidx, int samelnglat, double maxGap, int sortBy)
        {
            ILookup<int, WINDTRACK> routes = TyphoonActual.GetAllRoutes(source);
            List<WINDTRACK> self = routes[tcidx].ToList();
            var brothers = new List<Tuple<TyphoonBasicInfo, double>>();
            foreach (TyphoonBasicInfo t in TyphoonQuery.Query(source, "TCIDX<>:tcidx", new OracleParameter(":tcidx", tcidx)))
            {
                List<WINDTRACK> other = routes[t.TCIDX].ToList();
                if (self.Count == 0 || other.Count == 0) continue;
                // For each point of this track the code takes the nearest point of the other
                // track. Gaps {0.2, 0.8} pass a maxGap of 1 and score an average of 0.5.
                double[] gaps = self.Select(p => other.Min(q => Gap(p, q))).ToArray();
                if (gaps.Max() > maxGap || (samelnglat == 1 && Gap(self.Last(), other.Last()) > maxGap)) continue;
                brothers.Add(Tuple.Create(t, gaps.Average()));
            }
            return (sortBy == 0 ? brothers.OrderBy(b => b.Item2) : brothers.OrderByDescending(b => b.Item1.StartTime)).Select(b => b.Item1).ToArray();
        }
    }
}
