/*
 * Reads typhoon warning signals from T_FOREWARNSIGNAL and from outside feeds fetched over HTTP. A
 * signal counts as in force while its CANCELTIME is null. The per-typhoon list uses the time span
 * of its track, and product text is cached per URL in MyCacheManager.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DAL;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 预警信号
    /// </summary>
    public static class TyphoonWarning
    {
        private const string InForce = "SIGNALTYPE='台风' AND CANCELTIME IS NULL";

        internal static string Download(string url)
        {
            // A new WebClient is made for each call and disposed at once, and download failures
            // throw to the caller.
            using (WebClient wc = new WebClient { Encoding = Encoding.UTF8 })
                return wc.DownloadString(url);
        }

        /// <summary>
        /// 该台风路径首末点之间发布的台风信号
        /// </summary>
        public static List<T_FOREWARNSIGNAL> GetTyphoonWarning(int source, int tcidx)
        {
            List<WINDTRACK> route = TyphoonActual.GetTyphoonRouteInfo(source, tcidx);
            // A typhoon with no track points gives an empty list without querying signals.
            if (route.Count == 0) return new List<T_FOREWARNSIGNAL>();
            // The track is ordered by ISSUEDATE, so First and Last are its start and end, and
            // BETWEEN includes both.
            return T_FOREWARNSIGNAL.Tunnel.getList("SIGNALTYPE='台风' AND ISSUETIME BETWEEN :startt AND :endt", "*",
                new[] { new OracleParameter(":startt", route.First().ISSUEDATE), new OracleParameter(":endt", route.Last().ISSUEDATE) }, "ISSUETIME");
        }

        /// <summary>
        /// 台风信号生效中的城市
        /// </summary>
        public static List<string> GetTYWarningCitys()
        {
            return T_FOREWARNSIGNAL.Tunnel.getList(InForce, "DISTINCT CITY", null, "CITY").Select(s => s.CITY).ToList();
        }

        public static List<T_FOREWARNSIGNAL> GetTYWarningList(string city)
        {
            return T_FOREWARNSIGNAL.Tunnel.getList(InForce + " AND CITY=:city", "*", new[] { new OracleParameter(":city", city) }, "ISSUETIME DESC");
        }

        /// <summary>
        /// 读取 SMGSignalUrl 的信号 XML（signal 元素的 code、name、time）
        /// </summary>
        public static List<WeatherSignal> GetSMGSignal()
        {
            return XDocument.Parse(Download(ConfigurationManager.AppSettings["SMGSignalUrl"])).Descendants("signal")
                .Select(s => new WeatherSignal { CODE = (string)s.Attribute("code"), NAME = (string)s.Attribute("name"), ISSUETIME = DateTime.Parse((string)s.Attribute("time")) }).ToList();
        }

        public static List<T_FOREWARNSIGNAL> GetZhuhaiSignalWarning(string url)
        {
            return JsonConvert.DeserializeObject<List<T_FOREWARNSIGNAL>>(Download(url));
        }

        /// <summary>
        /// 读取 url 的文本，缓存 cacheMinutes 分钟
        /// </summary>
        public static string GetZhuhaiProduct(string url, int cacheMinutes)
        {
            // The key includes the URL, so each URL has its own entry; cacheMinutes is used only
            // when the text is first stored.
            string key = "ZhuhaiProduct" + url;
            string text = MyCacheManager.Get(key) as string;
            if (text == null)
            {
                text = Download(url);
                MyCacheManager.Add(key, text, TimeSpan.FromMinutes(cacheMinutes));
            }
            return text;
        }
    }
}
