using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI
{
    /// <summary>
    /// 台风预报
    /// </summary>
    public static class TyphoonForecast
    {
        public static SerializableDictionary<string, T_TYFORECAST[]> GetTyphoonForecast(int tcidx, DateTime dt, string[] issueType)
        {
            throw new NotImplementedException();
        }

        public static List<T_TYSCORESTAT> GetLastYearTYSCORESTAT(string issueType)
        {
            throw new NotImplementedException();
        }

        public static List<T_TYFORECAST> GetHistoryForecast(int tcidx, string issuer, DateTime? minIssuedate)
        {
            throw new NotImplementedException();
        }

        public static SerializableDictionary<string, List<ECEPPoint>> GetInitModelForecast(int tcidx)
        {
            throw new NotImplementedException();
        }

        public static EcepQueryResult GetECEPForecast(int tcidx, DateTime date, string model)
        {
            throw new NotImplementedException();
        }

        public static List<Dictionary<string, List<ECEPPoint>>> GetECEPForecast(int tcidx)
        {
            throw new NotImplementedException();
        }

        public static T_TYFORECAST_GRID GridForecast(int xIndex, int yIndex)
        {
            throw new NotImplementedException();
        }

        public static List<object> GetRJTDciricle(int tcidx, DateTime issuedate)
        {
            throw new NotImplementedException();
        }

        public static List<string> GetForcastIssuetype(int tcidx)
        {
            throw new NotImplementedException();
        }

        public static ECForecatValue[] getAllECForeCast(int tcidx, string issuetype)
        {
            throw new NotImplementedException();
        }

        public static string PublicTyphoonForcastInfoList(string user, string passwd, string tcno, DateTime issuedate, string forcastJson)
        {
            throw new NotImplementedException();
        }
    }
}
