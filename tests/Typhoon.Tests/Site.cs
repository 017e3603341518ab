using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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

        public static string GetString(string url)
        {
            using (WebClient wc = Client())
                return wc.DownloadString(url.StartsWith("http") ? url : Root + url);
        }
    }
}
