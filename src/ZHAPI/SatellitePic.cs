/*
 * Lists the times of the satellite images available for one type and area by parsing file names in
 * a configured folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZHAPI
{
    /// <summary>
    /// 卫星云图
    /// </summary>
    public static class SatellitePic
    {
        /// <summary>
        /// SatellitePath/类型/区域/ 下 yyyyMMddHHmm.* 图片的时间，由新到旧
        /// </summary>
        public static List<DateTime> GetLastTime(string satellitetype, string area)
        {
            // SatellitePath is resolved against the application base directory unless it is
            // rooted, in which case Path.Combine uses it as is.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SatellitePath"], satellitetype, area);
            DateTime time;
            // A missing folder yields an empty list. Files whose name without extension does not
            // parse exactly as yyyyMMddHHmm are skipped, and the rest are sorted newest first.
            return (Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0])
                .Where(f => DateTime.TryParseExact(Path.GetFileNameWithoutExtension(f), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                .Select(f => DateTime.ParseExact(Path.GetFileNameWithoutExtension(f), "yyyyMMddHHmm", CultureInfo.InvariantCulture)).OrderByDescending(t => t).ToList();
        }
    }
}
