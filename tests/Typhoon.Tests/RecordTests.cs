/*
 * Checks a full disaster-document lifecycle, including the password checks on every write, through
 * the document service, which answers with JSON text. It also covers typhoon record lists, a
 * station observation export, a station wind estimate and page-view counting on service.asmx.
 * PageStatistics counts visits to pages that other tests also open, so it relies on tests running
 * one at a time.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Typhoon.Tests
{
    /// <summary>
    /// Disaster documents, typhoon records, station observations and page statistics on rows of tests/seed.sql.
    /// </summary>
    public class RecordTests
    {
        const string Docs = "/backService/tyDisasterDocument.asmx";
        /// <summary>
        /// A valid forecaster login and the same user with a bad password. Every write method takes
        /// one of these pairs as its passport.
        /// </summary>
        static readonly string[] Passport = { "forecaster", "pw" }, Wrong = { "forecaster", "wrong" };

        /// <summary>
        /// The document service puts its list in "d" as JSON text, so the text is parsed a second
        /// time. service.asmx's GetDisasterDocument returns the array directly, as a later check
        /// shows.
        /// </summary>
        static JArray DocList(string method, object args)
        {
            return JArray.Parse((string)Site.Call(Docs, method, args));
        }

        [Fact]
        public void DisasterDocuments()
        {
            // A fresh Guid makes the title unique, so Single finds exactly this run's document
            // even if earlier runs left others with the same prefix.
            string title = "灾情 " + Guid.NewGuid();
            // A wrong password yields false even though only tcidx is sent.
            Assert.False((bool)Site.Call(Docs, "NewTyphoonDisasterDocument", new { passport = Wrong, tcidx = 9001 }));
            Assert.True((bool)Site.Call(Docs, "NewTyphoonDisasterDocument", new { passport = Passport, tcidx = 9001, docorigin = "气象局", disas_start = "2026-08-02T00:00:00", disas_end = "2026-08-03T00:00:00", title, docContent = "内容", disastertype = "风灾", disasterlocal = "香洲" }));
            string key = (string)DocList("GetTyphoonDisasterDoc", new { tcidx = 9001 }).Single(d => (string)d["DOCUMENT_TITLE"] == title)["KEYID"];
            // Filter 0 and filter 2026 both list the document, whose disaster dates fall in 2026.
            // Filter 2025 does not.
            Assert.Contains(DocList("GetDisasterDocument", new { filter = 0 }), d => (string)d["KEYID"] == key);
            Assert.Contains(DocList("GetDisasterDocument", new { filter = 2026 }), d => (string)d["KEYID"] == key);
            Assert.DoesNotContain(DocList("GetDisasterDocument", new { filter = 2025 }), d => (string)d["KEYID"] == key);
            Assert.Contains(Site.Service("GetDisasterDocument", new { filter = 2026 }), d => (string)d["KEYID"] == key);
            // Changes every field except the title, and takes the passport and content as
            // parameters.
            Func<string[], string, bool> save = (passport, content) => (bool)Site.Call(Docs, "SaveTyphoonDisasterDocument", new { passport, keyId = key, docorigin = "水务局", disas_start = "2026-08-02T00:00:00", disas_end = "2026-08-04T00:00:00", title, docContent = content, disastertype = "水灾", disasterlocal = "斗门" });
            Assert.True(save(Passport, "新内容"));
            Assert.False(save(Wrong, "改写"));
            // The content still holds the first save's text, so the wrong-password save changed
            // nothing.
            Assert.Equal("新内容", (string)Site.Call(Docs, "GetTyphoonDisasterDocument", new { keyId = key })["DOCUMENT_CONTENT"]);
            // Only typhoons that have a document come back, and 9002 has none.
            Assert.Equal(new[] { 9001 }, Site.Call(Docs, "CheckTyphoonHasDoc", new { tcidx = new[] { 9001, 9002 } }).Select(t => (int)t));
            Assert.False((bool)Site.Call(Docs, "RemoveDocumentFromDB", new { passport = Wrong, keyId = key }));
            Assert.True((bool)Site.Call(Docs, "RemoveDocumentFromDB", new { passport = Passport, keyId = key }));
            // A second removal of the same key returns false, which shows the first removal really
            // deleted it.
            Assert.False((bool)Site.Call(Docs, "RemoveDocumentFromDB", new { passport = Passport, keyId = key }));
        }

        [Fact]
        public void TyphoonRecords()
        {
            // Keeps only seeded ids above 9000, so other rows in the database cannot disturb the
            // expected order of 9002 before 9001.
            Func<string, int[]> ids = m => Site.Service(m).Select(r => (int)r["TCIDX"]).Where(i => i > 9000).ToArray();
            Assert.Equal(new[] { 9002, 9001 }, ids("getAllTyphoonEffect"));
            Assert.Equal(new[] { 9002, 9001 }, ids("GetAllT_TYAFFECTSZ"));
            JToken landing = Site.Service("getLandingTyphoon").Single(l => (int)l["TCIDX"] == 9001);
            Assert.Equal(new[] { "2601", "测试一号", "ALPHA", "珠海金湾" }, new[] { "TCNO", "CNAME", "ENAME", "LANDPLACE" }.Select(f => (string)landing[f]));
        }

        [Fact]
        public void StationObservations()
        {
            var rows = Site.Excel("/backService/awsoutput.ashx?field=T&issued=1785657600&title=气温&unit=℃&decimal=0.1");
            Assert.Equal("气温℃", rows[0][3]);
            // Rows after the header are joined from their second cell on and then sorted, so
            // station order in the sheet is not asserted. Column 0 holds the observation time.
            Assert.Equal(new[] { "G1001 香洲 28.5", "G1002 斗门 27" }, rows.Skip(1).Select(r => string.Join(" ", r.Skip(1))).OrderBy(r => r));
            Assert.Equal("2026-08-02 08:00", rows[1][0]);
            // One agency at a given issue date gives one maximum, 33. The 1999 date with two
            // agencies gives two values, 31 then 30.
            Assert.Equal(new[] { 33.0 }, Site.Service("ShenZhenMaxTemp", new { tcno = "2601", issuedate = "2026-08-01T00:00:00", issuetype = new[] { "BABJ" }, obtid = "59493" }).Select(r => (double)r["MAXTEMP"]));
            Assert.Equal(new[] { 31.0, 30.0 }, Site.Service("ShenZhenMaxTemp", new { tcno = "2601", issuedate = "1999-01-01T00:00:00", issuetype = new[] { "BABJ", "RJTD" }, obtid = "59493" }).Select(r => (double)r["MAXTEMP"]));
            Assert.Equal(new[] { 9, 5 }, Site.Service("GetOBTHazeInfo", new { day = "2026-08-01T00:00:00" }).Select(r => (int)r["HAZEDAYS"]));
        }

        [Fact]
        public void StationWindFromTyphoon()
        {
            // G1001 at 113.55E 22.27N; the typhoon 50 km, 111 km, 222 km and 11 km north of it.
            double[] wind = Site.Service("CalculateOBTWind", new { obtId = "G1001", tcLevel = "TY", center = new[] { 113.55, 22.72 }, path = new[] { new[] { 113.55, 23.27 }, new[] { 113.55, 24.27 }, new[] { 113.55, 22.37 } } })
                .Select(w => (double)w).ToArray();
            // wind holds the centre's value first, then one value per path point. So the centre at
            // 50 km must outrank both the farther points and the 11 km point, meaning the estimate
            // peaks at 50 km.
            Assert.True(wind[0] > wind[1] && wind[1] > wind[2] && wind[3] < wind[0]);
            // Beyond 50 km the expected value decays as (50/d)^0.6. At d = 111.195 km this is 37.1
            // * 0.4497^0.6, about 22.96.
            Assert.Equal(37.1 * Math.Pow(50 / 111.195, 0.6), wind[1], 2);
            // Inside 50 km the expected value grows linearly: 37.1 * 11.1195 / 50 is about 8.25.
            // Both formulas give 37.1 at exactly 50 km.
            Assert.Equal(37.1 * 11.1195 / 50, wind[3], 2);
        }

        [Fact]
        public void PageStatistics()
        {
            // end lies two days ahead, so tomorrow falls inside the range and must read 0.
            string today = DateTime.Today.ToString("yyyy-MM-dd"), end = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");
            Func<JToken> views = () => Site.Service("GetDefaultPageView", new { start = today, end });
            // Counts are keyed by MM-dd.
            int before = (int)views()[DateTime.Today.ToString("MM-dd")];
            // The two visits raise today's count by exactly one, so only default.aspx is counted
            // there, while the scene page still shows up in the URL list.
            Site.GetString("/default.aspx");
            Site.GetString("/web/scene/index.aspx");
            JToken after = views();
            Assert.Equal(before + 1, (int)after[DateTime.Today.ToString("MM-dd")]);
            Assert.Equal(0, (int)after[DateTime.Today.AddDays(1).ToString("MM-dd")]);
            DateTime monthAgo = DateTime.Today.AddMonths(-1);
            // A range starting a month back still lists that first day, with 0 views.
            Assert.Equal(0, (int)Site.Service("GetDefaultPageView", new { start = monthAgo.ToString("yyyy-MM-dd"), end })[monthAgo.ToString("MM-dd")]);
            // The URL list is flat, with each path followed by its count as text, hence the
            // IndexOf + 1 lookups.
            string[] urls = Site.Service("GetUrlListTbody", new { start = today, end }).Select(u => (string)u).ToArray();
            Assert.True(int.Parse(urls[Array.IndexOf(urls, "/web/scene/index.aspx") + 1]) >= 1);
            Assert.True(int.Parse(urls[Array.IndexOf(urls, "/default.aspx") + 1]) > before);
        }
    }
}
