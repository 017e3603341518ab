/*
 * Serves a daily weather product as plain text, cached for 20 minutes under "zhTodayWeather". On a
 * cache miss it downloads the latest product from three flows on the ProductServer address in the
 * app settings. It reads the <publishTime> tag from each and returns the body with the newest
 * time.
 */
using DAL;
using System;
using System.Linq;
using System.Text.RegularExpressions;

using System.Web;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Web.SessionState;

namespace Typhoon.backService
{
    /// <summary>
    /// zhtoday 的摘要说明
    /// </summary>
    public class zhtoday : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A cache hit skips all network work; an entry that is not a string counts as a miss.
            var jsonRet = MyCacheManager.Get("zhTodayWeather") as string;
            if (jsonRet == null)
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                wc.Encoding = System.Text.Encoding.UTF8;
                // The three downloads run one after another, and any failure throws out of the
                // handler before anything is cached.
                string[] retWork = new string[]{
                    wc.DownloadString(System.Configuration.ConfigurationManager.AppSettings["ProductServer"] + "/form/product/refine/last?flowId=154"),
                    wc.DownloadString(System.Configuration.ConfigurationManager.AppSettings["ProductServer"] + "/form/product/refine/last?flowId=156"),
                    wc.DownloadString(System.Configuration.ConfigurationManager.AppSettings["ProductServer"] + "/form/product/refine/last?flowId=226"),
                }; DateTime[] dt = new DateTime[3];
                // A response without a publishTime tag keeps DateTime.MinValue in dt, so it loses
                // unless all three lack the tag.
                Regex reg = new Regex(@"<publishTime>([^<]*)</publishTime>");
                var matches = reg.Match(retWork[0]);
                if (matches.Success)
                    dt[0] = DateTime.Parse(matches.Groups[1].Value);
                matches = reg.Match(retWork[1]);
                if (matches.Success)
                    dt[1] = DateTime.Parse(matches.Groups[1].Value);
                matches = reg.Match(retWork[2]);
                if (matches.Success)
                    dt[2] = DateTime.Parse(matches.Groups[1].Value);

                DateTime maxDate = dt.Max();
                for (int i = 0; i < dt.Length; i++)
                {
                    // The loop does not stop at the first match, so on a tie the later flow wins;
                    // for example, times 08:00, 10:00, 10:00 leave retWork[2] as the answer and
                    // add it to the cache twice.
                    if (dt[i] == maxDate)
                    {
                        jsonRet = retWork[i];
                        // Absolute expiry 20 minutes from now, after which the next request
                        // downloads again.
                        MyCacheManager.Add("zhTodayWeather", jsonRet, DateTime.Now.AddMinutes(20));
                    }
                }
            }
            context.Response.Write(jsonRet);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
