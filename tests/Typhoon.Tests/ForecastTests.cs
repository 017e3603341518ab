/*
 * Exercises the forecast services of service.asmx through Site.Service against seeded typhoons
 * 9001 and 9002. It covers agency forecasts and their history, ensemble runs, a grid value, last
 * year's scores and positional verification. Most assertions compare exact values in order, so a
 * change to the seed rows or to the services' sorting fails here.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Typhoon.Tests
{
    /// <summary>
    /// Agency forecasts, ensembles and verification on typhoons 9001-9002 of tests/seed.sql.
    /// </summary>
    public class ForecastTests
    {
        /// <summary>
        /// Reads FORECASTHOUR from each point in the order the service returned them, so the
        /// assertions also check the ordering.
        /// </summary>
        static int[] Hours(JToken points)
        {
            return points.Select(p => (int)p["FORECASTHOUR"]).ToArray();
        }

        [Fact]
        public void AgencyForecasts()
        {
            // VHHH is requested but gets no property, because the result is an object keyed only
            // by agencies that have a forecast. The 09:00 request is answered with BABJ's 06:00
            // issue.
            var forecast = (JObject)Site.Service("GetTyphoonForecast", new { tcidx = 9001, dt = "2026-08-01T09:00:00", issueType = new[] { "BABJ", "RJTD", "VHHH" } });
            Assert.Equal(new[] { "BABJ", "RJTD" }, forecast.Properties().Select(p => p.Name));
            Assert.Equal(new DateTime(2026, 8, 1, 6, 0, 0), Site.Date(forecast["BABJ"][0]["ISSUEDATE"]));
            Assert.Equal(new[] { 0, 24 }, Hours(forecast["BABJ"]));
            Assert.Equal(new[] { 0, 24, 48 }, Hours(forecast["RJTD"]));
            // (string)null sends an explicit null minIssuedate, which returns all six BABJ rows.
            // The 06:00 floor leaves two rows, the same count as that issue's hours 0 and 24.
            Assert.Equal(6, Site.Service("GetHistoryForecast", new { tcidx = 9001, issuer = "BABJ", minIssuedate = (string)null }).Count());
            Assert.Equal(2, Site.Service("GetHistoryForecast", new { tcidx = 9001, issuer = "BABJ", minIssuedate = "2026-08-01T06:00:00" }).Count());
            Assert.Equal(new[] { "BABJ", "RJTD" }, Site.Service("GetForcastIssuetype", new { tcidx = 9001 }).Select(t => (string)t));
        }

        [Fact]
        public void IssuesAndCircles()
        {
            JToken all = Site.Service("getAllECForeCast", new { tcidx = 9001, issuetype = "RJTD" });
            // Two RJTD issues come back for 9001, the first with three points and the second with
            // one.
            Assert.Equal(new[] { 3, 1 }, all.Select(v => v["POINTS"].Count()));
            JToken circles = Site.Service("GetRJTDciricle", new { tcidx = 9001, issuedate = "2026-08-01T00:00:00" });
            // The nullable cast lets the first point's empty radius read as null instead of
            // throwing.
            Assert.Equal(new double?[] { null, 150, 250 }, circles.Select(p => (double?)p["RADIUS"]));
        }

        [Fact]
        public void Ensembles()
        {
            JToken init = Site.Service("GetInitModelForecast", new { tcidx = 9001 });
            Assert.Equal(new DateTime(2026, 8, 1, 12, 0, 0), Site.Date(init["ECMWF"][0]["ISSUEDATE"]));
            Assert.Equal(4, init["ECMWF"].Count());
            Assert.Equal(2, init["NCEP"].Count());
            // Asked for 06:00, the service answers with the ECMWF run issued at midnight. Asked
            // for a date a month earlier, it answers with a JSON null.
            JToken run = Site.Service("GetECEPForecast", new { tcidx = 9001, date = "2026-08-01T06:00:00", model = "ECMWF" });
            Assert.Equal(new DateTime(2026, 8, 1), Site.Date(run["ISSUEDATE"]));
            // MEMBERS is keyed by two-digit member number. Index 1 is each member's second point,
            // whose longitude differs between members 01 and 02.
            Assert.Equal(new[] { 116.0, 116.5 }, new[] { "01", "02" }.Select(m => (double)run["MEMBERS"][m][1]["LONGITUDE"]));
            Assert.Equal(JTokenType.Null, Site.Service("GetECEPForecast", new { tcidx = 9001, date = "2026-07-01T00:00:00", model = "ECMWF" }).Type);
            JToken runs = Site.Service("GetECEPByTyphoon", new { tcidx = 9001 });
            // Each run is keyed by member, and member 01's first point names the model. The runs
            // come back interleaving ECMWF and NCEP, not grouped by model.
            Assert.Equal(new[] { "ECMWF", "NCEP", "ECMWF" }, runs.Select(r => (string)r["01"][0]["MODEL"]));
        }

        [Fact]
        public void GridAndScores()
        {
            Assert.Equal(25.5, (double)Site.Service("GridForecast", new { xIndex = 10, yIndex = 20 })["WIND"]);
            JToken scores = Site.Service("GetLastYearTYSCORESTAT", new { issueType = "TEST" });
            Assert.Equal(new[] { 80.0, 70.0 }, scores.Select(s => (double)s["SCORE"]));
            // YEAR is compared with the test machine's clock, so every returned score row must
            // belong to the calendar year before the current one.
            Assert.All(scores, s => Assert.Equal(DateTime.Now.Year - 1, (int)s["YEAR"]));
        }

        [Fact]
        public void Verification()
        {
            // The result nests agency, then forecast hour as a string key, then rows. TCIDX and
            // starTime are spelled the way the service's parameters are.
            JToken offset = Site.Service("GetTyphoonLastOffset", new { TCIDX = 9001, issuer = new[] { "BABJ" }, starTime = "2026-08-01T00:00:00", endTime = "2026-08-01T00:00:00" })["BABJ"];
            Assert.Equal(new[] { "0", "24", "48" }, ((JObject)offset).Properties().Select(p => p.Name));
            Assert.Equal(111.19, (double)offset["48"][0]["DISTANCE"], 2);
            // With both agencies only 9001 is listed, while BABJ alone also admits 9002, so naming
            // more agencies narrows the result.
            Assert.Equal(new[] { 9001 }, Site.Service("GetTcidxCombinIssuetype", new { year = 2026, issuetype = new[] { "BABJ", "RJTD" } }).Select(t => (int)t));
            Assert.Equal(new[] { 9001, 9002 }, Site.Service("GetTcidxCombinIssuetype", new { year = 2026, issuetype = new[] { "BABJ" } }).Select(t => (int)t));
            // The service returns JSON text rather than a structure, so the text is parsed here.
            // Each agency gets one value per hourRange pair, in the order of the pairs.
            var error = JObject.Parse((string)Site.Service("GetPositionalError", new { year = 2026, tcidx = new[] { 9001, 9002 }, issuetype = new[] { "BABJ", "RJTD" }, hourRange = new[] { new[] { 0, 0 }, new[] { 24, 48 }, new[] { 96, 120 } } }));
            Assert.Equal(0, (double)error["BABJ"][0]);
            // Expected value is 111.19 * 2 / 4 = 55.595, compared to two decimals.
            Assert.Equal(111.19 * 2 / 4, (double)error["BABJ"][1], 2);
            // The 96-120 range comes back as null, not zero.
            Assert.Equal(JTokenType.Null, error["BABJ"][2].Type);
            Assert.Equal(10.58, (double)error["RJTD"][0], 2);
        }
    }
}
