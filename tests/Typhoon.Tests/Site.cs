using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

// The tests share one site and database: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Typhoon.Tests
{
    /// <summary>
    /// Talks HTTP to the started site (./start.sh) as its pages do.
    /// </summary>
    static class Site
    {
        public const string Root = "http://localhost:8080";

        public static WebClient Client()
        {
            return new WebClient { Encoding = Encoding.UTF8 };
        }

        /// <summary>JSON POST to an ASMX method; returns its "d".</summary>
        public static JToken Call(string service, string method, object args = null)
        {
            using (WebClient wc = Client())
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                string body = wc.UploadString(Root + service + "/" + method, JsonConvert.SerializeObject(args ?? new { }));
                return JObject.Parse(body)["d"];
            }
        }

        public static JToken Service(string method, object args = null)
        {
            return Call("/backService/service.asmx", method, args);
        }

        /// <summary>A path in this repository (the tests run from tests/Typhoon.Tests/bin/Debug/net48/).</summary>
        public static string Repo(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..", path));
        }

        /// <summary>Reads an ASMX date ("\/Date(ms)\/") as local time.</summary>
        public static DateTime Date(JToken t)
        {
            return JsonConvert.DeserializeObject<DateTime>(JsonConvert.SerializeObject((string)t)).ToLocalTime();
        }

        /// <summary>Downloads an .xls and returns its first sheet's rows as text.</summary>
        public static List<string[]> Excel(string url)
        {
            using (WebClient wc = Client())
            {
                ISheet sheet = new HSSFWorkbook(new MemoryStream(wc.DownloadData(Root + url))).GetSheetAt(0);
                var rows = new List<string[]>();
                for (int r = 0; r <= sheet.LastRowNum; r++)
                    rows.Add(sheet.GetRow(r).Cells.Select(c => c.ToString()).ToArray());
                return rows;
            }
        }

        public static string GetString(string url)
        {
            using (WebClient wc = Client())
                return wc.DownloadString(url.StartsWith("http") ? url : Root + url);
        }
    }
}
