/*
 * Checks typhoon signals read from the database and feeds fetched from a local stub server on port
 * 8091. It also covers the per-URL cache of GetZhuhaiSignalWebDock and the listing of satellite
 * image times from files under src/data/satellite. Files created by the tests get unique names and
 * are removed in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Typhoon.Tests
{
    /// <summary>
    /// Signals of tests/seed.sql, and the feeds that stubs/Feeds serves from stubs/Feeds/data.
    /// </summary>
    public class WarningTests
    {
        const string Feeds = "http://127.0.0.1:8091/";

        [Fact]
        public void TyphoonSignals()
        {
            Assert.Equal(new[] { "TEST蓝色" }, Site.Service("GetTyphoonWarning", new { tcidx = 9001, source = 0 }).Select(s => (string)s["SIGNALLEVEL"]));
            var cities = Site.Service("GetTYWarningCitys").Select(c => (string)c).ToList();
            Assert.Contains("珠海", cities);
            Assert.Contains("中山", cities);
            Assert.DoesNotContain("深圳", cities);
            Assert.Equal(new[] { "TEST黄色", "TEST白色" }, Site.Service("GetTYWarningList", new { cityName = "珠海" }).Select(s => (string)s["SIGNALLEVEL"]));
        }

        [Fact]
        public void OutsideFeeds()
        {
            // GetSMGSignal takes no URL, unlike GetZhuhaiSignalWarning below, which is pointed at
            // a stub file.
            var smg = Site.Service("GetSMGSignal");
            Assert.Equal(new[] { "TC3", "RB" }, smg.Select(s => (string)s["CODE"]));
            Assert.Equal(new DateTime(2026, 8, 2, 9, 0, 0), Site.Date(smg[0]["ISSUETIME"]));
            var zhuhai = Site.Service("GetZhuhaiSignalWarning", new { url = Feeds + "zhuhai/signal.json" });
            Assert.Equal(new[] { "黄色", "红色" }, zhuhai.Select(s => (string)s["SIGNALLEVEL"]));
            // zhtoday.ashx must return text containing the stub's flow value.
            Assert.Contains("flow 156", Site.GetString("/backService/zhtoday.ashx"));
        }

        [Fact]
        public void WebDockKeepsItsAnswerForCacheMinutes()
        {
            // A new file name gives a new URL, so no answer cached by an earlier run can match it.
            string name = "dock-" + Guid.NewGuid() + ".txt", file = Site.Repo("stubs/Feeds/data/" + name);
            try
            {
                File.WriteAllText(file, "first");
                Assert.Equal("first", (string)Site.Service("GetZhuhaiSignalWebDock", new { url = Feeds + name, cacheMinutes = 5 }));
                File.WriteAllText(file, "second");
                // The file now says "second", but within the five cache minutes the first answer
                // is returned again.
                Assert.Equal("first", (string)Site.Service("GetZhuhaiSignalWebDock", new { url = Feeds + name, cacheMinutes = 5 }));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SatelliteImageTimes()
        {
            string type = "TEST" + Guid.NewGuid().ToString("N"), dir = Site.Repo("src/data/satellite/" + type + "/zh");
            Directory.CreateDirectory(dir);
            try
            {
                // Image names carry yyyyMMddHHmm, and both .jpg and .png count. readme.txt must be
                // ignored.
                foreach (string f in new[] { "202608010800.jpg", "202608011000.jpg", "202608010900.png", "readme.txt" })
                    File.WriteAllText(Path.Combine(dir, f), "");
                // Times come back newest first: 10:00, 09:00, 08:00.
                Assert.Equal(new[] { 10, 9, 8 }, Site.Service("GetLastTime", new { satellitetype = type, area = "zh" }).Select(t => Site.Date(t).Hour));
            }
            finally
            {
                // Deletes the whole type directory, not just zh.
                Directory.Delete(Site.Repo("src/data/satellite/" + type), true);
            }
        }
    }
}
