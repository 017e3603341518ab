/*
 * Covers track services on service.asmx for seeded typhoons 9001-9004. These are current storms,
 * routes and radii, agency tracks, searches by name, time, region and similarity, and the Excel
 * reports. The level and scale bands of TyphoonActual are called in-process rather than over HTTP.
 * Region searches go through Geometry, which sends one polygon set and one regionType per region,
 * plus optional year, month and level filters.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using ZHAPI;

namespace Typhoon.Tests
{
    /// <summary>
    /// Tracks, search and similar tracks on typhoons 9001-9004 of tests/seed.sql.
    /// </summary>
    public class TrackTests
    {
        // U-shaped polygon opening north: 9001 ends in its left arm, 9002 ends in its notch.
        static readonly double[][][] U = { new[] { new[] { 113.5, 21.4 }, new[] { 115, 21.4 }, new[] { 115, 22.5 }, new[] { 114.8, 22.5 }, new[] { 114.8, 21.8 }, new[] { 114.2, 21.8 }, new[] { 114.2, 22.5 }, new[] { 113.5, 22.5 } } };
        /// <summary>
        /// A rectangle that tracks 9004, 9001 and 9002 all meet under regionType 1.
        /// </summary>
        static readonly double[][][] Box = { new[] { new[] { 117.8, 17.8 }, new[] { 118.5, 17.8 }, new[] { 118.5, 18.2 }, new[] { 117.8, 18.2 } } };

        static int[] Ids(JToken list)
        {
            return list.Select(t => (int)t["TCIDX"]).ToArray();
        }

        /// <summary>
        /// Unset filters are sent as JSON null. Each region holds rings of [lng, lat] pairs and is
        /// matched by position to a regionType entry.
        /// </summary>
        static int[] Geometry(double[][][][] region, int[] regionType, int[] years = null, int[] months = null, string[] level = null)
        {
            return Ids(Site.Service("GetTyphoonByGeometry", new { source = 0, years, months, region, regionType, level }));
        }

        [Fact]
        public void CurrentTyphoons()
        {
            JToken current = Site.Service("GetCurrentTyphoon");
            // Only ids above 9000 are compared, so other rows in the database do not matter, but
            // their order is asserted.
            Assert.Equal(new[] { 9001, 9002 }, Ids(current).Where(i => i > 9000));
            JToken first = current.First(t => (int)t["TCIDX"] == 9001);
            Assert.Equal(35, (double)first["WINDSPEED"]);
            Assert.Equal("TY", (string)first["TCLEVEL"]);
            Assert.Equal(new DateTime(2026, 8, 3), Site.Date(first["EndTime"]));
        }

        [Fact]
        public void RouteAndRadii()
        {
            JToken route = Site.Service("GetTyphoonRoute", new { source = 0, tcidx = 9001 });
            Assert.Equal(9, route.Count());
            Assert.Equal(new[] { 118.0, 114.0 }, new[] { (double)route.First["LONGITUDE"], (double)route.Last["LONGITUDE"] });
            JToken radii = Site.Service("GetWindRadii", new { tcidx = 9001, issuedate = "2026-08-02T00:00:00" });
            // SEVENRADII is one comma-separated string of four values.
            Assert.Equal("120,100,80,90", (string)radii["SEVENRADII"]);
        }

        [Fact]
        public void AgencyActualTracks()
        {
            Assert.Equal(new[] { "BABJ", "RJTD" }, Site.Service("GetTyphoonActualIssuerList", new { tcidx = 9001 }).Select(t => (string)t));
            JToken babj = Site.Service("GetActualRouteByIssuerType", new { tcidx = 9001, issuer = "BABJ" });
            Assert.Equal(new[] { 118.0, 117.5 }, babj.Select(t => (double)t["LONGITUDE"]));
        }

        [Fact]
        public void SearchByNameAndTime()
        {
            Func<string, int[]> byName = s => Ids(Site.Service("GetTyphoonByName", new { source = 0, tcnoOrName = s }));
            Assert.Equal(new[] { 9001 }, byName("2601"));
            Assert.Equal(new[] { 9002 }, byName("二号"));
            // A short lower-case fragment is enough to find 9003.
            Assert.Equal(new[] { 9003 }, byName("harl"));
            // Month 0 returns the whole year's seeded typhoons.
            Assert.Equal(new[] { 9001, 9002 }, Ids(Site.Service("GetTyphoonByTime", new { source = 0, year = 2026, month = 0 })).Where(i => i > 9000));
            Assert.Equal(new[] { 9004 }, Ids(Site.Service("GetTyphoonByTime", new { source = 0, year = 2025, month = 9 })));
        }

        [Fact]
        public void SearchByGeometry()
        {
            // The same U finds three typhoons under regionType 0, only 9001 under 2 and none under
            // 1, so the type changes how a track must meet the region.
            Assert.Equal(new[] { 9004, 9001, 9002 }, Geometry(new[] { U }, new[] { 0 }));
            Assert.Equal(new[] { 9001 }, Geometry(new[] { U }, new[] { 2 }));
            Assert.Equal(new[] { 9004, 9001, 9002 }, Geometry(new[] { Box }, new[] { 1 }));
            // Two regions combined with month 9 leave only 9004.
            Assert.Equal(new[] { 9004 }, Geometry(new[] { U, Box }, new[] { 0, 1 }, months: new[] { 9 }));
            Assert.Equal(new[] { 9001, 9002 }, Geometry(new[] { U }, new[] { 0 }, years: new[] { 2026 }));
            // U under type 2 alone already yields 9001, and adding Box and the TY level keeps it.
            Assert.Equal(new[] { 9001 }, Geometry(new[] { U, Box }, new[] { 2, 1 }, level: new[] { "TY" }));
            Assert.Empty(Geometry(new[] { U }, new[] { 1 }));
        }

        [Fact]
        public void SimilarTracks()
        {
            // Asks for tracks similar to 9001 within 1.0 degree. sortBy 0 and 1 return the same
            // two typhoons in opposite orders, and samelnglat 1 drops 9004.
            Func<int, int, int[]> brothers = (same, sortBy) => Ids(Site.Service("GetTyphoonBrother", new { source = 0, tcidx = 9001, samelnglat = same, maxlnglatGap = 1.0, sortBy }));
            Assert.Equal(new[] { 9004, 9002 }, brothers(0, 0));
            Assert.Equal(new[] { 9002, 9004 }, brothers(0, 1));
            Assert.Equal(new[] { 9002 }, brothers(1, 0));
        }

        [Fact]
        public void ExcelReports()
        {
            var year = Site.Excel("/backService/excelReport.ashx?action=0&source=0&value=2026");
            Assert.Equal("编号", year[0][0]);
            // Only numbers starting with 26 are compared, since other typhoons of the year may be
            // listed too.
            Assert.Equal(new[] { "2601", "2602" }, year.Skip(1).Select(r => r[0]).Where(n => n.StartsWith("26")));
            var track = Site.Excel("/backService/excelReport.ashx?action=1&source=0&value=9001");
            // The sheet has a header plus one row per route point, nine as in RouteAndRadii. Its
            // first data row carries 3 August 00:00, the EndTime seen in CurrentTyphoons.
            Assert.Equal(10, track.Count);
            Assert.Equal("2026-08-03 00:00", track[1][0]);
            // action=3 takes the GetTyphoonByGeometry arguments as URL-escaped JSON, with empty
            // arrays for unused filters. U under type 2 gives 2601, the number that
            // GetTyphoonByName maps to 9001.
            string query = JsonConvert.SerializeObject(new { region = new[] { U }, regionType = new[] { 2 }, years = new int[0], months = new int[0], level = new string[0] });
            var geometry = Site.Excel("/backService/excelReport.ashx?action=3&source=0&value=" + Uri.EscapeDataString(query));
            Assert.Equal(new[] { "2601" }, geometry.Skip(1).Select(r => r[0]));
        }

        [Fact]
        public void LevelAndScaleBandEdges()
        {
            // Speeds sit on both sides of each band edge: 17.1 is still TD and 17.2 already TS,
            // and 50.9 is still STY and 51.0 SuperTY.
            Assert.Equal(new[] { "TD", "TS", "STS", "TY", "STY", "STY", "SuperTY" },
                new[] { 17.1, 17.2, 24.5, 32.7, 41.5, 50.9, 51.0 }.Select(TyphoonActual.GetLevel));
            // Scale edges fall between 0.2 and 0.3, 17.1 and 17.2, and 56.0 and 56.1.
            Assert.Equal(new[] { 0, 1, 7, 8, 16, 17 }, new[] { 0.2, 0.3, 17.1, 17.2, 56.0, 56.1 }.Select(TyphoonActual.GetScale));
        }
    }
}
