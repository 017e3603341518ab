/*
 * Row classes for the site's Oracle tables, one class per table, with properties named like the
 * columns and a static OracleTunnel holding the table name and key columns. The key list decides
 * which rows Update and Delete(model) touch. Property types decide what Add inserts: value types
 * are always written, while strings and nullable types are left out when null. Reads fill
 * properties by case-insensitive column name, and columns a class lacks are ignored.
 */
using System;
using DAL;

namespace ZHAPI.DATATABLE
{
    /// <summary>
    /// 知识库文档，FTYPE 2 为站点设置
    /// </summary>
    public class WIKIDocument
    {
        /// <summary>
        /// Keyed by KEYID alone. FTYPE is an int, so Add always writes it, as 0 when unset.
        /// </summary>
        public static OracleTunnel<WIKIDocument> Tunnel = new OracleTunnel<WIKIDocument>("WIKIDOCUMENT", "KEYID");
        public string KEYID { get; set; }
        public string SUBJECT { get; set; }
        public string TITLE { get; set; }
        public string CONTENT { get; set; }
        public int FTYPE { get; set; }
    }
    /// <summary>
    /// 台风
    /// </summary>
    public class T_TYPHOON
    {
        /// <summary>
        /// TCIDX is the typhoon key that most other tables here carry. TCNO and CNAME are repeated
        /// in several of them rather than joined.
        /// </summary>
        public static OracleTunnel<T_TYPHOON> Tunnel = new OracleTunnel<T_TYPHOON>("T_TYPHOON", "TCIDX");
        public int TCIDX { get; set; }
        public string TCNO { get; set; }
        public string CNAME { get; set; }
        public string ENAME { get; set; }
    }
    /// <summary>
    /// 台风路径点，SOURCE 0 为实时路径
    /// </summary>
    public class WINDTRACK
    {
        /// <summary>
        /// Three-part key: one row per source, typhoon and time. OffsetAnalysis builds a time-keyed
        /// lookup from the source 0 rows, which relies on ISSUEDATE being unique per source and
        /// typhoon, as this key implies.
        /// </summary>
        public static OracleTunnel<WINDTRACK> Tunnel = new OracleTunnel<WINDTRACK>("WINDTRACK", "SOURCE", "TCIDX", "ISSUEDATE");
        public int SOURCE { get; set; }
        public int TCIDX { get; set; }
        public DateTime ISSUEDATE { get; set; }
        public double LONGITUDE { get; set; }
        public double LATITUDE { get; set; }
        public double WIND { get; set; }
        public int WINDSCALE { get; set; }
        public string TCLEVEL { get; set; }
        public double AIRPRESSURE { get; set; }
        public double MOVESPEED { get; set; }
        public string MOVEDIR { get; set; }
        public double TOCENTER { get; set; }
    }
    /// <summary>
    /// 风圈半径，每列为 "ne,se,sw,nw"（公里）
    /// </summary>
    public class WINDRADII
    {
        /// <summary>
        /// Keyed by typhoon and time only, so one row holds all three radius strings for that
        /// moment.
        /// </summary>
        public static OracleTunnel<WINDRADII> Tunnel = new OracleTunnel<WINDRADII>("WINDRADII", "TCIDX", "ISSUEDATE");
        public int TCIDX { get; set; }
        public DateTime ISSUEDATE { get; set; }
        public string SEVENRADII { get; set; }
        public string TENRADII { get; set; }
        public string TWELVERADII { get; set; }
    }
    /// <summary>
    /// 各台预报，FORECASTHOUR 0 为实况
    /// </summary>
    public class T_TYFORECAST
    {
        /// <summary>
        /// Four-part key: one point per typhoon, issuer, issue time and lead hour. A point's valid
        /// time is ISSUEDATE plus FORECASTHOUR hours, which OffsetAnalysis matches against
        /// WINDTRACK.
        /// </summary>
        public static OracleTunnel<T_TYFORECAST> Tunnel = new OracleTunnel<T_TYFORECAST>("T_TYFORECAST", "TCIDX", "ISSUETYPE", "ISSUEDATE", "FORECASTHOUR");
        public int TCIDX { get; set; }
        public string ISSUETYPE { get; set; }
        public DateTime ISSUEDATE { get; set; }
        public int FORECASTHOUR { get; set; }
        public double LONGITUDE { get; set; }
        public double LATITUDE { get; set; }
        public double WIND { get; set; }
        public double AIRPRESSURE { get; set; }
        /// <summary>
        /// Nullable, so Add omits it when unset and reads leave it null when the column is NULL.
        /// </summary>
        public double? RADIUS { get; set; }
    }
    /// <summary>
    /// 预报评分
    /// </summary>
    public class T_TYSCORESTAT
    {
        /// <summary>
        /// One score per year, issuer and lead hour. YEAR is a plain int, not a date.
        /// </summary>
        public static OracleTunnel<T_TYSCORESTAT> Tunnel = new OracleTunnel<T_TYSCORESTAT>("T_TYSCORESTAT", "YEAR", "ISSUETYPE", "FORECASTHOUR");
        public int YEAR { get; set; }
        public string ISSUETYPE { get; set; }
        public int FORECASTHOUR { get; set; }
        public double SCORE { get; set; }
    }
    /// <summary>
    /// 集合预报路径点
    /// </summary>
    public class ECEPPoint
    {
        /// <summary>
        /// Five-part key that adds MODEL and MEMBER to the forecast key, giving one row per
        /// ensemble member point.
        /// </summary>
        public static OracleTunnel<ECEPPoint> Tunnel = new OracleTunnel<ECEPPoint>("ECEPPOINT", "TCIDX", "MODEL", "MEMBER", "ISSUEDATE", "FORECASTHOUR");
        public int TCIDX { get; set; }
        public string MODEL { get; set; }
        public string MEMBER { get; set; }
        public DateTime ISSUEDATE { get; set; }
        public int FORECASTHOUR { get; set; }
        public double LONGITUDE { get; set; }
        public double LATITUDE { get; set; }
        public double WIND { get; set; }
        public double AIRPRESSURE { get; set; }
    }
    /// <summary>
    /// 格点预报
    /// </summary>
    public class T_TYFORECAST_GRID
    {
        /// <summary>
        /// Keyed only by grid indices. ISSUEDATE is not part of the key, so Update and
        /// Delete(model) act on a cell across every issue date stored for it.
        /// </summary>
        public static OracleTunnel<T_TYFORECAST_GRID> Tunnel = new OracleTunnel<T_TYFORECAST_GRID>("T_TYFORECAST_GRID", "XINDEX", "YINDEX");
        public int XINDEX { get; set; }
        public int YINDEX { get; set; }
        public DateTime ISSUEDATE { get; set; }
        public double WIND { get; set; }
        public double RAIN { get; set; }
    }
    /// <summary>
    /// 台风影响县区
    /// </summary>
    public class T_TYAFFECTSZ
    {
        /// <summary>
        /// One row per typhoon and district, each row storing its own date range.
        /// </summary>
        public static OracleTunnel<T_TYAFFECTSZ> Tunnel = new OracleTunnel<T_TYAFFECTSZ>("T_TYAFFECTSZ", "TCIDX", "DISTRICT");
        public int TCIDX { get; set; }
        public string TCNO { get; set; }
        public string CNAME { get; set; }
        public DateTime STARTDATE { get; set; }
        public DateTime ENDDATE { get; set; }
        public string DISTRICT { get; set; }
    }
    /// <summary>
    /// 预警信号，CANCELTIME 为空即生效中
    /// </summary>
    public class T_FOREWARNSIGNAL
    {
        /// <summary>
        /// Keyed by city, signal type and issue time. CANCELTIME is nullable, so Add leaves it out
        /// while it is null.
        /// </summary>
        public static OracleTunnel<T_FOREWARNSIGNAL> Tunnel = new OracleTunnel<T_FOREWARNSIGNAL>("T_FOREWARNSIGNAL", "CITY", "SIGNALTYPE", "ISSUETIME");
        public string CITY { get; set; }
        public string SIGNALTYPE { get; set; }
        public string SIGNALLEVEL { get; set; }
        public DateTime ISSUETIME { get; set; }
        public DateTime? CANCELTIME { get; set; }
    }
    /// <summary>
    /// 台风灾情文档
    /// </summary>
    public class T_TYDISASTERDOCUMENT
    {
        /// <summary>
        /// Keyed by a string KEYID; TCIDX links the document to T_TYPHOON.
        /// </summary>
        public static OracleTunnel<T_TYDISASTERDOCUMENT> Tunnel = new OracleTunnel<T_TYDISASTERDOCUMENT>("T_TYDISASTERDOCUMENT", "KEYID");
        public string KEYID { get; set; }
        public int TCIDX { get; set; }
        public string DOCUMENT_ORIGIN { get; set; }
        public DateTime DISASTER_START { get; set; }
        public DateTime DISASTER_END { get; set; }
        public string DOCUMENT_TITLE { get; set; }
        public string DOCUMENT_CONTENT { get; set; }
        public string DISASTER_TYPE { get; set; }
        public string DISASTER_LOCAL { get; set; }
    }
    /// <summary>
    /// 台风影响记录
    /// </summary>
    public class T_SWCM_TYPHOON_EFFECT
    {
        /// <summary>
        /// One record per typhoon and effect date.
        /// </summary>
        public static OracleTunnel<T_SWCM_TYPHOON_EFFECT> Tunnel = new OracleTunnel<T_SWCM_TYPHOON_EFFECT>("T_SWCM_TYPHOON_EFFECT", "TCIDX", "EFFECTDATE");
        public int TCIDX { get; set; }
        public string TCNO { get; set; }
        public string CNAME { get; set; }
        public DateTime EFFECTDATE { get; set; }
        public string DESCRIPTION { get; set; }
    }
    /// <summary>
    /// 台风登陆
    /// </summary>
    public class T_TYLANDING
    {
        /// <summary>
        /// One row per landfall; a typhoon with several landfalls has several rows, told apart by
        /// LANDTIME.
        /// </summary>
        public static OracleTunnel<T_TYLANDING> Tunnel = new OracleTunnel<T_TYLANDING>("T_TYLANDING", "TCIDX", "LANDTIME");
        public int TCIDX { get; set; }
        public DateTime LANDTIME { get; set; }
        public string LANDPLACE { get; set; }
        public double LONGITUDE { get; set; }
        public double LATITUDE { get; set; }
        public double WIND { get; set; }
        public double AIRPRESSURE { get; set; }
    }
    /// <summary>
    /// 用户，PASSWORD 为 MD5
    /// </summary>
    public class TUSER
    {
        /// <summary>
        /// Keyed by USERNAME, so Update(model) and Delete(model) touch one user.
        /// </summary>
        public static OracleTunnel<TUSER> Tunnel = new OracleTunnel<TUSER>("TUSER", "USERNAME");
        public string USERNAME { get; set; }
        public string PASSWORD { get; set; }
        public string UPRIVATE { get; set; }
        public string SYSPRIVATE { get; set; }
        public string GROUPNAME { get; set; }
    }
    /// <summary>
    /// 台风短信
    /// </summary>
    public class T_TYSHORTMESSAGE
    {
        /// <summary>
        /// KEYID is an int, so Add would always include it. SendTyphoonMessage instead inserts with
        /// its own SQL, which omits KEYID and reads it back with RETURNING.
        /// </summary>
        public static OracleTunnel<T_TYSHORTMESSAGE> Tunnel = new OracleTunnel<T_TYSHORTMESSAGE>("T_TYSHORTMESSAGE", "KEYID");
        public int KEYID { get; set; }
        public string MESSAGE { get; set; }
        public int GROUPID { get; set; }
        public string ACCOUNT { get; set; }
        public DateTime CREATTIME { get; set; }
    }
    /// <summary>
    /// 最高气温预报
    /// </summary>
    public class T_SZMAXTEMP_FORECAST
    {
        /// <summary>
        /// Five-part key over TCNO, OBTID, ISSUETYPE, ISSUEDATE and FORECASTDATE: one maximum per
        /// station, issue and forecast date.
        /// </summary>
        public static OracleTunnel<T_SZMAXTEMP_FORECAST> Tunnel = new OracleTunnel<T_SZMAXTEMP_FORECAST>("T_SZMAXTEMP_FORECAST", "TCNO", "OBTID", "ISSUETYPE", "ISSUEDATE", "FORECASTDATE");
        public string TCNO { get; set; }
        public string OBTID { get; set; }
        public string ISSUETYPE { get; set; }
        public DateTime ISSUEDATE { get; set; }
        public DateTime FORECASTDATE { get; set; }
        public double MAXTEMP { get; set; }
    }
    /// <summary>
    /// 灰霾日数
    /// </summary>
    public class t_shape_haze_history_gd
    {
        /// <summary>
        /// The table name is lower case as given and is used verbatim in SQL. There is one count
        /// per station and DDATETIME.
        /// </summary>
        public static OracleTunnel<t_shape_haze_history_gd> Tunnel = new OracleTunnel<t_shape_haze_history_gd>("t_shape_haze_history_gd", "DDATETIME", "OBTID");
        public DateTime DDATETIME { get; set; }
        public string OBTID { get; set; }
        public string OBTNAME { get; set; }
        public int HAZEDAYS { get; set; }
    }
    /// <summary>
    /// 页面访问记录
    /// </summary>
    public class PageView
    {
        /// <summary>
        /// Keyed by path and time, so each recorded visit is its own row.
        /// </summary>
        public static OracleTunnel<PageView> Tunnel = new OracleTunnel<PageView>("PAGEVIEW", "FILEPATH", "CREATIME");
        public string FILEPATH { get; set; }
        public DateTime CREATIME { get; set; }
    }
    /// <summary>
    /// 自动站
    /// </summary>
    public class T_OBTCODE_ZH
    {
        /// <summary>
        /// Station list keyed by OBTID, the same id that the observation and temperature tables
        /// here carry.
        /// </summary>
        public static OracleTunnel<T_OBTCODE_ZH> Tunnel = new OracleTunnel<T_OBTCODE_ZH>("T_OBTCODE_ZH", "OBTID");
        public string OBTID { get; set; }
        public string OBTNAME { get; set; }
        public double LONGITUDE { get; set; }
        public double LATITUDE { get; set; }
    }
    /// <summary>
    /// 自动站观测
    /// </summary>
    public class T_LOCALOBTMIND
    {
        /// <summary>
        /// One observation per station and DDATETIME. Every element is a float, so Add writes all
        /// of them, as 0 when unset, and reads convert the columns with Convert.ChangeType.
        /// </summary>
        public static OracleTunnel<T_LOCALOBTMIND> Tunnel = new OracleTunnel<T_LOCALOBTMIND>("T_LOCALOBTMIND", "OBTID", "DDATETIME");
        public string OBTID { get; set; }
        public DateTime DDATETIME { get; set; }
        public float T { get; set; }
        public float MAXT { get; set; }
        public float MINT { get; set; }
        public float MINV { get; set; }
        public float U { get; set; }
        public float WD2DF { get; set; }
        public float WD10DF { get; set; }
        public float WD10MAXDF { get; set; }
        public float WD3SMAXDF { get; set; }
        public float R01H { get; set; }
        public float R02H { get; set; }
        public float R03H { get; set; }
        public float R06H { get; set; }
        public float R12H { get; set; }
        public float R24H { get; set; }
        public float R48H { get; set; }
        public float R72H { get; set; }
    }
}
