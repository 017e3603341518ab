/*
 * Exposes typhoon data to browser scripts as a script-enabled ASMX web service. Most methods pass
 * their arguments to static query classes such as TyphoonQuery, TyphoonActual, TyphoonForecast and
 * TyphoonWarning, and return the result for the framework to serialize. A few do more.
 * GetAllT_TYAFFECTSZ keeps its list in MyCacheManager, ShenZhenMaxTemp builds a parameterized
 * WHERE clause, and the page-view methods run SQL through OracleHelper and reshape the rows
 * themselves. The class declares no fields, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using DAL;
using ZHAPI;
using ZHAPI.AWS;
using ZHAPI.DATATABLE;
using ZHAPI.Model;
using System.ComponentModel;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.Typhoon;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Typhoon.backService
{
    /// <summary>
    /// service 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class service : System.Web.Services.WebService
    {
        /// <summary>
        /// 获取当前台风
        /// </summary>
        /// <returns> TyphoonBasicInfo[]</returns>
        [WebMethod]
        public TyphoonBasicInfo[] GetCurrentTyphoon()
        {
            return TyphoonQuery.GetLastTyphoon();
        }
        /// <summary>
        /// 查询台风的路径信息
        /// </summary>
        /// <param name="tcidx"></param>
        /// <returns></returns>
        [WebMethod]
        public List<WINDTRACK> GetTyphoonRoute(int source, int tcidx)
        {
            return TyphoonActual.GetTyphoonRouteInfo(source, tcidx);
        }
        [WebMethod]
        public SerializableDictionary<string, T_TYFORECAST[]> GetTyphoonForecast(int tcidx, DateTime dt, string[] issueType)
        {
            return TyphoonForecast.GetTyphoonForecast(tcidx, dt, issueType);
        }

        /// <summary>
        /// 获取台风大风半径
        /// </summary>
        /// <param name="tcidx"></param>
        /// <param name="issuedate"></param>
        /// <returns></returns>
        [WebMethod]
        public WINDRADII GetWindRadii(int tcidx, DateTime issuedate)
        {
            return TyphoonActual.GetWindRadii(tcidx, issuedate);
        }
        /// <summary>
        /// 四色图-实况
        /// 获取实况发布的报文单位列表
        /// </summary>
        [WebMethod]
        public List<string> GetTyphoonActualIssuerList(int tcidx)
        {
            return TyphoonActual.GetTyphoonActualIssuerList(tcidx);
        }
        /// <summary>
        /// 四色图本省-实况
        /// 按报文单位获取实况路径
        /// </summary>
        [WebMethod]
        public List<T_TYFORECAST> GetActualRouteByIssuerType(int tcidx, string issuer)
        {
            return TyphoonActual.GetActualRouteByIssuerType(tcidx, issuer);
        }
        [WebMethod]
        //获取去年预报评级情况
        public List<T_TYSCORESTAT> GetLastYearTYSCORESTAT(string issueType)
        {
            return TyphoonForecast.GetLastYearTYSCORESTAT(issueType);
        }
        [WebMethod]
        public Dictionary<string, Dictionary<string, List<OFFSETAnalysis>>> GetTyphoonLastOffset(int TCIDX, string[] issuer, DateTime starTime, DateTime endTime)
        {
            return OffsetAnalysis.GetTyphoonLastOffset(TCIDX, issuer, starTime, endTime);
        }
        [WebMethod]
        public List<T_TYFORECAST> GetHistoryForecast(int tcidx, string issuer, DateTime? minIssuedate)
        {
            // minIssuedate is nullable and is passed on as is, leaving the null case to
            // GetHistoryForecast.
            return TyphoonForecast.GetHistoryForecast(tcidx, issuer, minIssuedate);
        }
        [WebMethod]
        public SerializableDictionary<string, List<ECEPPoint>> GetInitModelForecast(int tcidx)
        {
            return TyphoonForecast.GetInitModelForecast(tcidx);
        }

        //获取欧洲集合预报的数据，直接采用实况数据的时间戳
        [WebMethod]
        public EcepQueryResult GetECEPForecast(int tcidx, DateTime date, string model)
        {
            return TyphoonForecast.GetECEPForecast(tcidx, date, model);
        }
        /// <summary>
        /// 查询台风所有的集合预报数据
        /// </summary>
        /// <param name="tcidx"></param>
        /// <returns></returns>
        [WebMethod]
        public List<Dictionary<string, List<ECEPPoint>>> GetECEPByTyphoon(int tcidx)
        {
            // Calls the single-argument GetECEPForecast overload for the whole typhoon, unlike
            // GetECEPForecast above, which also takes a date and a model.
            return TyphoonForecast.GetECEPForecast(tcidx);
        }

        /// <summary>
        /// 按地理位置查询台风
        /// </summary>
        /// <param name="region"></param>
        /// <param name="regionType"></param>
        /// <param name="years"></param>
        /// <param name="months"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        [WebMethod]
        public List<TyphoonBasicInfo> GetTyphoonByGeometry(int source, int[] years, int[] months, double[][][][] region, int[] regionType, string[] level)
        {
            // The web method takes years and months first, but the query expects region and
            // regionType first, so the arguments are reordered here.
            return TyphoonQuery.GetTyphoonByGeometry(source, region, regionType, years, months, level);
        }
        /// <summary>
        /// 按名称或者编号查询台风
        /// </summary>
        /// <param name="tcnoOrName"></param>
        /// <returns></returns>
        [WebMethod]
        public List<TyphoonBasicInfo> GetTyphoonByName(int source, string tcnoOrName)
        {
            return TyphoonQuery.GetTyphoonByName(source, tcnoOrName);
        }
        /// <summary>
        /// 查询台风相似路径
        /// </summary>
        /// <param name="tcidx"></param>
        /// <param name="samelnglat">是否需要结束位置重叠</param>
        /// <param name="maxlnglatGap">查询最大偏差</param>
        /// <returns></returns>
        [WebMethod]
        public TyphoonBasicInfo[] GetTyphoonBrother(int source, int tcidx, int samelnglat, double maxlnglatGap, int sortBy)
        {
            // A new TyphoonBrother instance is created for each call, unlike the static query
            // classes used elsewhere.
            return new TyphoonBrother().GetTyphoonBrother(source, tcidx, samelnglat, maxlnglatGap, sortBy);
        }
        [WebMethod]
        public T_TYFORECAST_GRID GridForecast(int xIndex, int yIndex)
        {
            return TyphoonForecast.GridForecast(xIndex, yIndex);
        }
        /// <summary>
        /// 获取台风实际影响县区
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public List<T_TYAFFECTSZ> GetAllT_TYAFFECTSZ()
        {
            // The list is cached under a fixed key for 12 hours; on a miss the as-cast yields null
            // and the database is queried.
            List<T_TYAFFECTSZ> list = MyCacheManager.Get("GetAllT_TYAFFECTSZ") as List<T_TYAFFECTSZ>;
            if (list == null)
            {
                list = T_TYAFFECTSZ.Tunnel.getList(null, "*", null, "STARTDATE DESC", 0, 0);
                // An empty result is returned but not cached, so the next call queries the
                // database again.
                if (list.Count > 0)
                {
                    MyCacheManager.Add("GetAllT_TYAFFECTSZ", list, TimeSpan.FromHours(12));
                }
            }
            return list;
        }
        [WebMethod]
        public List<TyphoonBasicInfo> GetTyphoonByTime(int source, int year, int month)
        {
            List<TyphoonBasicInfo> allTyphoon = TyphoonQuery.GetTyphoonBasicInfo(source, year);
            // month 0 means the whole year. Otherwise a typhoon is kept when it starts or ends in
            // that month, so one running from 30 July to 3 August matches both month 7 and month
            // 8.
            if (month == 0) return allTyphoon;
            return allTyphoon.Where(t => t.StartTime.Month == month || t.EndTime.Month == month).ToList();
        }

        [WebMethod]
        public List<DateTime> GetLastTime(string satellitetype, string area)
        {
            return SatellitePic.GetLastTime(satellitetype, area);
        }
        [WebMethod]
        public float[] CalculateOBTWind(string obtId, string tcLevel, double[] center, double[][] path)
        {
            return WindQuery.CalculateOBTWind(obtId, tcLevel, center, path);
        }
        [WebMethod]
        //获取台风预警数据
        public List<T_FOREWARNSIGNAL> GetTyphoonWarning(int tcidx, int source)
        {
            // TyphoonWarning takes source first, the reverse of this method's own parameter order.
            return TyphoonWarning.GetTyphoonWarning(source, tcidx);

        }
        [WebMethod]
        public List<T_TYDISASTERDOCUMENT> GetDisasterDocument(int filter)
        {
            return TYDisasterDocument.GetDisasterDocument(filter);
        }

        [WebMethod]
        public List<T_SWCM_TYPHOON_EFFECT> getAllTyphoonEffect()
        {
            return new TyphoonEffective().getAllTyphoonEffect();
        }
        [WebMethod]
        public List<ZHAPI.Model.LANDING_TYPHOON> getLandingTyphoon()
        {
            return TYLanding.GetAllLandingTyphoon();
        }

        [WebMethod]
        public List<TUSER> GetLwsTUSER()
        {
            // Only the four named columns are requested from TUSER.
            return ZHAPI.DATATABLE.TUSER.Tunnel.getList(null, "USERNAME,UPRIVATE,SYSPRIVATE,GROUPNAME");
        }
        //以台风为sms短信的发送单位,根据账户密码
        //发送台风短信
        [WebMethod]
        public SendMessageResult SendTyMessage(string account, string password, string account2, string password2, string message, int groupId)
        {
            // Both account and password pairs, the message and the group id are passed unchanged
            // to SendTyphoonMessage.Send.
            return ZHAPI.SendTyphoonMessage.Send(account, password, account2, password2, message, groupId);
        }
        //删除台风短信
        [WebMethod]
        public SendMessageResult DeleteTyMessage(int keyId, string account, string password)
        {
            return ZHAPI.SendTyphoonMessage.Delete(keyId, account, password);
        }

        //获取台风发送短信列表
        [WebMethod]
        public T_TYSHORTMESSAGE[] GetShortMessageList()
        {
            // Messages are returned with the newest CREATTIME first.
            return ZHAPI.DATATABLE.T_TYSHORTMESSAGE.Tunnel.getList().OrderByDescending(t => t.CREATTIME).ToArray();
        }
        [WebMethod]
        //获取当前有预警的地区
        public List<string> GetTYWarningCitys()
        {
            return TyphoonWarning.GetTYWarningCitys();
        }
        [WebMethod]
        public List<T_FOREWARNSIGNAL> GetTYWarningList(string cityName)
        {
            return TyphoonWarning.GetTYWarningList(cityName);
        }
        /// <summary>
        /// 读取深圳地区最高气温实况
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public List<T_SZMAXTEMP_FORECAST> ShenZhenMaxTemp(string tcno, DateTime issuedate, string[] issuetype, string obtid)
        {
            List<OracleParameter> paras = new List<OracleParameter>();
            paras.Add(new OracleParameter(":tcno", tcno));
            paras.Add(new OracleParameter(":obtid", obtid));
            // Every value goes in through a named Oracle parameter. Each issue type gets its own
            // placeholder, so ["A","B"] gives ISSUETYPE IN(:issuetype0,:issuetype1, and the
            // following append closes the list.
            StringBuilder sb = new StringBuilder("TCNO=:tcno AND OBTID=:obtid" + " AND ISSUETYPE IN(");
            for (int i = 0; i < issuetype.Length; i++)
            {
                if (i > 0) sb.Append(",");
                sb.AppendFormat(":issuetype{0}", i);
                paras.Add(new OracleParameter(":issuetype" + i, issuetype[i]));
            }
            // A year after 2000 is treated as a real issue time and matched exactly. An earlier
            // value, such as DateTime.MinValue, instead selects the latest ISSUEDATE for the same
            // typhoon, station and issue types.
            if (issuedate.Year > 2000)
            {
                sb.Append(") AND ISSUEDATE=:issuedate");
                paras.Add(new OracleParameter(":issuedate", OracleDbType.Date, issuedate, System.Data.ParameterDirection.Input));
            }
            else
            {
                // The subquery repeats the filters under its own parameter names (:tcno2, :obtid2,
                // :subissuetype0, ...) so every placeholder has a distinct parameter. The final
                // append closes both the IN list and the subquery.
                sb.Append(") AND ISSUEDATE=(SELECT max(ISSUEDATE) FROM T_SZMAXTEMP_FORECAST WHERE TCNO=:tcno2 AND OBTID=:obtid2 " + " AND ISSUETYPE IN(");
                paras.Add(new OracleParameter(":tcno2", tcno));
                paras.Add(new OracleParameter(":obtid2", obtid));
                for (int i = 0; i < issuetype.Length; i++)
                {
                    if (i > 0) sb.Append(",");
                    sb.AppendFormat(":subissuetype{0}", i);
                    paras.Add(new OracleParameter(":subissuetype" + i, issuetype[i]));
                }
                sb.Append("))");
            }
            return T_SZMAXTEMP_FORECAST.Tunnel.getList(sb.ToString(), "*", paras.ToArray());
        }
        /// <summary>
        /// 取从day的观象台的雾霾信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public List<t_shape_haze_history_gd> GetOBTHazeInfo(DateTime day)
        {
            // day.Date drops the time of day, so only rows whose DDATETIME equals that midnight
            // match; rows are ordered by HAZEDAYS, highest first.
            return t_shape_haze_history_gd.Tunnel.getList("DDATETIME=:DDATETIME", "*", new List<OracleParameter>() { new OracleParameter(":DDATETIME", OracleDbType.Date, day.Date, System.Data.ParameterDirection.Input) }.ToArray(), "HAZEDAYS desc");
        }

        /// <summary>
        /// 查询日本集合预报的相关数据
        /// </summary>
        /// <param name="tcidx"></param>
        /// <param name="issuedate"></param>
        /// <returns></returns>
        [WebMethod]
        public List<object> GetRJTDciricle(int tcidx, DateTime issuedate)
        {
            return TyphoonForecast.GetRJTDciricle(tcidx, issuedate);
        }

        [WebMethod]
        public string GetPositionalError(int year, int[] tcidx, string[] issuetype, int[][] hourRange)
        {
            // The result is serialized with Json.NET and returned as a string instead of being
            // left to the service serializer.
            return JsonConvert.SerializeObject( Inspection.GetPositionalErrorByIssuetype(year, tcidx, issuetype, hourRange));
        }
       [WebMethod]
        public List<string> GetForcastIssuetype(int tcidx)
        {
            return TyphoonForecast.GetForcastIssuetype(tcidx);
        }
        [WebMethod]
        public List<int> GetTcidxCombinIssuetype(int year, string[] issuetype)
        {
            return Inspection.GetTcidxCombinIssuetype(year, issuetype);
        }

        [WebMethod]
        public ECForecatValue[] getAllECForeCast(int tcidx, string issuetype)
        {
            return TyphoonForecast.getAllECForeCast(tcidx, issuetype);
        }
        [WebMethod]
        public Dictionary<string, int> GetDefaultPageView(DateTime start, DateTime end)
        {
            // Counts visits to /default.aspx per day strictly between start and end, grouped on a
            // YYYY-MM-DD string.
            using (var odr = OracleHelper.ExecuteReader("select to_char(creatime,'YYYY-MM-DD'),count(1)  from pageview where creatime>:startt and creatime<:endt and filepath='/default.aspx' group by to_char(creatime,'YYYY-MM-DD')", PageView.Tunnel.connString,
                        new OracleParameter(":startt", OracleDbType.Date, start, System.Data.ParameterDirection.Input), new OracleParameter(":endt", OracleDbType.Date, end, System.Data.ParameterDirection.Input)))
            {
                Dictionary<string, int> data = new Dictionary<string, int>();
                Dictionary<string, int> dict = new Dictionary<string, int>();
                while (odr.Read())
                {
                    // Oracle returns the count as a number that the reader gives as decimal, so it
                    // is unboxed to decimal before converting to int.
                    dict.Add((string)odr[0], (int)((decimal)odr[1]));
                }
                // Every day from start to end gets an entry, with zero where no row exists: start
                // 30 Jan, end 2 Feb gives 01-30, 01-31, 02-01, 02-02. Keys are MM-dd, so a range
                // reaching the same day in a later year repeats a key and Add throws.
                for (DateTime sd = start; sd <= end; sd = sd.AddDays(1))
                {
                    data.Add(sd.ToString("MM-dd"), dict.ContainsKey(sd.ToString("yyyy-MM-dd")) ? dict[sd.ToString("yyyy-MM-dd")] : 0);
                }
                return data;
            }
        }

        [WebMethod]
        public string[] GetUrlListTbody(DateTime start, DateTime end)
        {
            // Counts views per page path over the same open interval, with the busiest path first.
            using (var odr = OracleHelper.ExecuteReader("select filepath,count(*) p from pageview where creatime>:startt and creatime<:endt group by filepath order by p desc", PageView.Tunnel.connString,
                       new OracleParameter(":startt", OracleDbType.Date, start, System.Data.ParameterDirection.Input), new OracleParameter(":endt", OracleDbType.Date, end, System.Data.ParameterDirection.Input)))
            {

                List<string> arrStr = new List<string>();
                while (odr.Read())
                {
                    // Rows are flattened into alternating path and count entries, e.g.
                    // ["/default.aspx","120","/a.aspx","30"].
                    arrStr.Add(odr[0].ToString());
                    arrStr.Add(odr[1].ToString());
                }
                return arrStr.ToArray();
            }
        }
        /// <summary>
        /// 获取深圳气象部门SMG对台风本身的预警信号
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public List<WeatherSignal> GetSMGSignal()
        {
            return TyphoonWarning.GetSMGSignal();
        }
        /// <summary>
        /// 获取珠海市区支行的预警信号
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public List<T_FOREWARNSIGNAL> GetZhuhaiSignalWarning(string url)
        {
            return TyphoonWarning.GetZhuhaiSignalWarning(url);
        }
        [WebMethod]
        public string GetZhuhaiSignalWebDock(string url, int cacheMinutes)
        {
            // cacheMinutes is passed on unchanged to TyphoonWarning.GetZhuhaiProduct, and its
            // string result is returned as is.
            return TyphoonWarning.GetZhuhaiProduct(url, cacheMinutes);
        }
    }
}
