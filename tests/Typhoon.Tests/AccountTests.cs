/*
 * Drives the running site's web services through Site to check accounts, actual-track editing,
 * forecast publishing and typhoon SMS end to end. The tests share the seeded forecaster account
 * and typhoons 9002, 9003 and 2602.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Typhoon.Tests
{
    /// <summary>
    /// Accounts, track editing, forecast publishing and SMS; user forecaster/pw comes from tests/seed.sql.
    /// </summary>
    public class AccountTests
    {
        const string User = "/backService/typhoonUser.asmx", Edit = "/backService/typhoonEdit.asmx";
        static readonly string[] Passport = { "forecaster", "pw" };

        [Fact]
        public void NewUserAndLogin()
        {
            // A fresh name for each run keeps the first NewUser from meeting 用户已存在.
            string name = "user" + Guid.NewGuid().ToString("N");
            Assert.Equal("OK", (string)Site.Call(User, "NewUser", new { user = name, password = "secret" }));
            Assert.Equal("OK", (string)Site.Call(User, "TaifengLogin", new { account = name, password = "secret" }));
            Assert.Equal("密码错误", (string)Site.Call(User, "TaifengLogin", new { account = name, password = "wrong" }));
            Assert.Equal("用户名或密码为空", (string)Site.Call(User, "TaifengLogin", new { account = name, password = "" }));
            Assert.Equal("用户已存在", (string)Site.Call(User, "NewUser", new { user = name, password = "other" }));
            JToken users = Site.Service("GetLwsTUSER");
            Assert.Contains(users, u => (string)u["USERNAME"] == name);
            // The user list must carry no password hashes: every PASSWORD must be JSON null.
            Assert.All(users, u => Assert.Equal(JTokenType.Null, u["PASSWORD"].Type));
        }

        static JToken Point(string issuedate)
        {
            // Returns typhoon 9003's source-0 point at the given time, or null when there is none;
            // SingleOrDefault throws if two points share that time.
            return Site.Service("GetTyphoonRoute", new { source = 0, tcidx = 9003 }).SingleOrDefault(p => Site.Date(p["ISSUEDATE"]) == DateTime.Parse(issuedate));
        }

        static string Save(string[] passport, int action, double wind)
        {
            // The point lies one degree of latitude north of the distance reference (113.5767,
            // 22.2707), which is the 111.19 km checked below.
            return (string)Site.Call(Edit, "NewActualPoint", new
            {
                passport, action, tcidx = 9003, issuedate = "2025-07-11T06:00:00", lnglat = new[] { 113.5767, 23.2707 }, wind, airpressure = 960, movespeed = 20,
                sevenRadii = new[] { 100, 90, 80, 70 }, tenRadii = (int[])null, twelveRadii = (int[])null
            });
        }

        [Fact]
        public void EditActualTrack()
        {
            Assert.True((bool)Site.Call(Edit, "CheckIP"));
            Assert.Equal("OK", Save(Passport, 1, 33));
            JToken point = Point("2025-07-11T06:00:00");
            // Wind 33 gives TY (33 ≥ 32.7) and Beaufort 12 (twelve bounds up to 32.7).
            Assert.Equal(new object[] { "TY", 12, 111.19 }, new object[] { (string)point["TCLEVEL"], (int)point["WINDSCALE"], Math.Round((double)point["TOCENTER"], 2) });
            Assert.Equal("100,90,80,70", (string)Site.Service("GetWindRadii", new { tcidx = 9003, issuedate = "2025-07-11T06:00:00" })["SEVENRADII"]);
            // A wrong password is refused before anything is written. The next save, with wind 20,
            // lowers the grade to TS because 17.2 ≤ 20 < 24.5.
            Assert.Equal("密码错误", Save(new[] { "forecaster", "wrong" }, 2, 20));
            Assert.Equal("OK", Save(Passport, 2, 20));
            Assert.Equal("TS", (string)Point("2025-07-11T06:00:00")["TCLEVEL"]);
            Assert.Equal("密码错误", (string)Site.Call(Edit, "DelActualPoint", new { passport = new[] { "forecaster", "wrong" }, tcidx = 9003, issuedate = "2025-07-11T06:00:00" }));
            // A refused delete must leave the point in place.
            Assert.NotNull(Point("2025-07-11T06:00:00"));
            Assert.Equal("OK", (string)Site.Call(Edit, "DelActualPoint", new { passport = Passport, tcidx = 9003, issuedate = "2025-07-11T06:00:00" }));
            Assert.Null(Point("2025-07-11T06:00:00"));
        }

        static string Publish(params int[] hours)
        {
            // Longitude moves one degree west per 24 hours, so each hour gives a distinct point.
            string json = new JArray(hours.Select(h => new JObject { ["FORECASTHOUR"] = h, ["LONGITUDE"] = 117 - h / 24.0, ["LATITUDE"] = 19, ["WIND"] = 20, ["AIRPRESSURE"] = 985 })).ToString();
            return (string)Site.Call(Edit, "PublicTyphoonForcastInfoList", new { user = "forecaster", passwd = "pw", tcno = "2602", issuedate = "2026-08-02T06:00:00", forcastJson = json });
        }

        [Fact]
        public void PublishForecast()
        {
            // dt 07:00 falls after the 06:00 run, so that run comes back under the publishing
            // user's name.
            Func<int[]> hours = () => Site.Service("GetTyphoonForecast", new { tcidx = 9002, dt = "2026-08-02T07:00:00", issueType = new[] { "forecaster" } })["forecaster"]
                .Select(p => (int)p["FORECASTHOUR"]).ToArray();
            Assert.Equal("OK", Publish(0, 24));
            Assert.Equal(new[] { 0, 24 }, hours());
            // The second publish replaces the run: hours 0 and 24 are gone and only 48 is left.
            Assert.Equal("OK", Publish(48));
            Assert.Equal(new[] { 48 }, hours());
        }

        [Fact]
        public void TyphoonShortMessages()
        {
            // The Feeds stub appends sent messages to this outbox; the unique texts tell this
            // run's messages apart from earlier ones.
            string outbox = Site.Repo("stubs/Feeds/data/outbox.txt"), text = "台风短信 " + Guid.NewGuid(), refused = "拒发 " + Guid.NewGuid();
            JToken sent = Site.Service("SendTyMessage", new { account = "forecaster", password = "pw", account2 = "gw", password2 = "gwpw", message = text, groupId = 3 });
            Assert.True((bool)sent["SUCCESS"]);
            Assert.Contains(text, File.ReadAllText(outbox));
            // With a wrong site password the message must never reach the gateway.
            Assert.False((bool)Site.Service("SendTyMessage", new { account = "forecaster", password = "wrong", account2 = "gw", password2 = "gwpw", message = refused, groupId = 3 })["SUCCESS"]);
            Assert.DoesNotContain(refused, File.ReadAllText(outbox));
            Assert.Equal(text, (string)Site.Service("GetShortMessageList")[0]["MESSAGE"]);
            int keyId = (int)sent["KEYID"];
            // Deleting also needs a valid login; the message goes only with the correct password.
            Assert.False((bool)Site.Service("DeleteTyMessage", new { keyId, account = "forecaster", password = "wrong" })["SUCCESS"]);
            Assert.True((bool)Site.Service("DeleteTyMessage", new { keyId, account = "forecaster", password = "pw" })["SUCCESS"]);
            Assert.DoesNotContain(Site.Service("GetShortMessageList"), m => (int)m["KEYID"] == keyId);
        }
    }
}
