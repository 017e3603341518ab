/*
 * Result shapes returned by the ZHAPI classes. They carry no behaviour, and apart from what
 * LANDING_TYPHOON inherits, no database mapping.
 */
using System;
using System.Collections.Generic;
using ZHAPI.DATATABLE;

namespace ZHAPI.Model
{
    /// <summary>
    /// 台风基本信息：起止时间为该来源的首末路径点，WINDSPEED 为最大风速，TCLEVEL 为其等级
    /// </summary>
    public class TyphoonBasicInfo
    {
        public int TCIDX { get; set; }
        public string TCNO { get; set; }
        public string CNAME { get; set; }
        public string ENAME { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public double WINDSPEED { get; set; }
        public string TCLEVEL { get; set; }
    }

    /// <summary>
    /// 登陆台风
    /// </summary>
    public class LANDING_TYPHOON : T_TYLANDING
    {
        public string TCNO { get; set; }
        public string CNAME { get; set; }
        public string ENAME { get; set; }
    }

    public class EcepQueryResult
    {
        public DateTime ISSUEDATE { get; set; }
        public Dictionary<string, List<ECEPPoint>> MEMBERS { get; set; }
    }

    /// <summary>
    /// One forecast point's error: ISSUEDATE and FORECASTHOUR identify the point, and DISTANCE is
    /// the great-circle distance in km from Coordinate.Distance.
    /// </summary>
    public class OFFSETAnalysis
    {
        public DateTime ISSUEDATE { get; set; }
        public int FORECASTHOUR { get; set; }
        public double DISTANCE { get; set; }
    }

    public class ECForecatValue
    {
        public DateTime ISSUEDATE { get; set; }
        public T_TYFORECAST[] POINTS { get; set; }
    }

    public class WeatherSignal
    {
        public string CODE { get; set; }
        public string NAME { get; set; }
        public DateTime ISSUETIME { get; set; }
    }

    /// <summary>
    /// SUCCESS stays false on every failure path of SendTyphoonMessage, with MESSAGE carrying the
    /// reason. KEYID is 0 on Send failures and the requested id in Delete.
    /// </summary>
    public class SendMessageResult
    {
        public bool SUCCESS { get; set; }
        public string MESSAGE { get; set; }
        public int KEYID { get; set; }
    }

    /// <summary>
    /// Adds no members to Dictionary.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
