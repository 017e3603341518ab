/*
 * Checks the site over HTTP in four areas. These are the wiki document service and its settings
 * store, that every menu page renders, that admin pages answer only under the localhost host name,
 * and that the map image handlers draw only where the requested box meets their lines. Png fetches
 * a handler's image and Drawn counts its non-transparent pixels, which the map tests compare.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace Typhoon.Tests
{
    public class SiteTests
    {
        /// <summary>
        /// This service sits under /Taifeng, unlike the /backService paths used elsewhere.
        /// </summary>
        const string Wiki = "/Taifeng/backService/wikidocument.asmx";

        [Fact]
        public void WikiDocumentLifecycle()
        {
            // NewDocument returns the new KEYID. The content carries an absolute image URL on
            // another port.
            string key = (string)Site.Call(Wiki, "NewDocument", new { subject = "test-subject", title = "t1", content = "<img src=\"http://localhost:1234/a.png\">", ftype = 0 });
            // The stored content keeps only the path of that URL, dropping scheme, host and port.
            Assert.Equal("<img src=\"/a.png\">", (string)Site.Call(Wiki, "GetDocument", new { keyId = key })["CONTENT"]);
            Assert.True((bool)Site.Call(Wiki, "SaveDocument", new { keyId = key, subject = "test-subject", title = "t2", content = "c" }));
            Assert.Contains(Site.Call(Wiki, "GetDocumentByType", new { ftype = 0 }), d => (string)d["KEYID"] == key && (string)d["TITLE"] == "t2");
            Assert.Contains("test-subject", Site.Call(Wiki, "getSubjectList").Select(s => (string)s));
            // Entries of getTitleList are arrays with the title at index 1, and the subject must
            // hold only this document. getAllTitleList puts the key at index 0.
            Assert.Equal("t2", (string)Site.Call(Wiki, "getTitleList", new { subject = "test-subject" }).Single()[1]);
            Assert.Contains(Site.Call(Wiki, "getAllTitleList"), t => (string)t[0] == key);
            Assert.True((bool)Site.Call(Wiki, "RemoveDocument", new { keyId = key }));
            // A removed key reads back as JSON null.
            Assert.Null(Site.Call(Wiki, "GetDocument", new { keyId = key }).ToObject<object>());
        }

        [Fact]
        public void SettingsHideMenuCells()
        {
            // The settings apply to every page, so the finally block restores an empty object even
            // when an assertion fails.
            try
            {
                Site.Call(Wiki, "SaveAppSettup", new { settup = "{\"boat_a\":0}" });
                Assert.Equal("{\"boat_a\":0}", (string)Site.Call(Wiki, "GetAppSettup"));
                string page = Site.GetString("/web/about/index.aspx");
                // Setting boat_a to 0 removes the boat menu cell, while other cells such as the
                // typhoon query one stay.
                Assert.DoesNotContain("boat_td", page);
                Assert.Contains("typhoonQuery_td", page);
            }
            finally
            {
                Site.Call(Wiki, "SaveAppSettup", new { settup = "{}" });
            }
            // With the settings empty again, the boat cell is back.
            Assert.Contains("boat_td", Site.GetString("/default.aspx"));
        }

        [Theory]
        [InlineData("/default.aspx")]
        [InlineData("/web/index.aspx")]
        [InlineData("/web/index.2.aspx")]
        [InlineData("/web/about/index.aspx")]
        [InlineData("/web/bridge/index.aspx")]
        [InlineData("/web/ecForecast/index.aspx")]
        [InlineData("/web/game/index.aspx")]
        [InlineData("/web/query/index.aspx")]
        [InlineData("/web/scene/index.aspx")]
        [InlineData("/web/typhoonSignal/index.aspx")]
        [InlineData("/web/wiki/index.aspx")]
        [InlineData("/web/zhuhaiMacao/index.aspx")]
        public void PagesOpenWithMenu(string path)
        {
            Assert.Contains("pageMenuTable", Site.GetString(path));
        }

        [Fact]
        public void PagesWithoutMenuOpen()
        {
            Assert.Contains("<form", Site.GetString("/web/nowcast/index.aspx"));
            Assert.Contains("<form", Site.GetString("/web/weatherRecord/index.aspx"));
        }

        [Theory]
        [InlineData("/web/admin/login.aspx")]
        [InlineData("/web/admin/index/index.aspx")]
        public void AdminPagesOnlyOnLocalhost(string path)
        {
            Assert.Equal("禁止访问！", Site.GetString("http://127.0.0.1:8080" + path));
            Assert.Equal("禁止访问！", Site.GetString("http://127.0.0.1:8080" + path + "?localhost"));
            Assert.Contains("<form", Site.GetString(path));
        }

        /// <summary>
        /// Asks a /backService handler for a 200x150 image of the given box, with interval 50.
        /// </summary>
        static Bitmap Png(string handler, string box)
        {
            using (var wc = Site.Client())
                return new Bitmap(new MemoryStream(wc.DownloadData(Site.Root + "/backService/" + handler + ".ashx?" + box + "&pngWidth=200&pngHeight=150&interval=50")));
        }

        /// <summary>
        /// Counts pixels with any alpha, since fully transparent pixels are background.
        /// </summary>
        static int Drawn(Bitmap b)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).A > 0) n++;
            return n;
        }

        [Theory]
        [InlineData("lnglatGrid")]
        [InlineData("zhuhaiBound")]
        [InlineData("zhuhaoBound")]
        public void MapImagesDrawWhereTheBoxCovers(string handler)
        {
            Bitmap over = Png(handler, "minLng=112.5&minLat=21.5&maxLng=114.5&maxLat=22.8");
            Assert.Equal(new Size(200, 150), over.Size);
            Assert.True(Drawn(over) > 100);
            // The far box at 120-121E, 30-31N must come back empty for the boundary handlers.
            // lnglatGrid is not checked there.
            if (handler != "lnglatGrid")
                Assert.Equal(0, Drawn(Png(handler, "minLng=120&minLat=30&maxLng=121&maxLat=31")));
        }

        [Theory]
        [InlineData("lnglatGrid")]
        [InlineData("zhuhaiBound")]
        [InlineData("zhuhaoBound")]
        public void WesternViewsDrawAsTheirEasternLongitudes(string handler)
        {
            Func<string, byte[]> png = box => Site.Client().DownloadData(Site.Root + "/backService/" + handler + ".ashx?" + box + "&minLat=21.5&maxLat=22.8&pngWidth=200&pngHeight=150&interval=50");
            // The two ranges, -130..-10 and 230..350, differ by exactly 360 degrees, and the PNG
            // bytes must be identical.
            Assert.Equal(png("minLng=230&maxLng=350"), png("minLng=-130&maxLng=-10"));
        }

        [Fact]
        public void BoundsDrawTheirOwnLines()
        {
            const string southEast = "minLng=113.7&minLat=21.6&maxLng=114.2&maxLat=21.85";
            // zhuhaiBound is drawn before and after zhuhaoBound, so its empty last image shows the
            // zhuhao lines drawn in between did not carry over into it.
            Png("zhuhaiBound", southEast);
            Assert.True(Drawn(Png("zhuhaoBound", southEast)) > 0);
            Assert.Equal(0, Drawn(Png("zhuhaiBound", southEast)));
        }
    }
}
