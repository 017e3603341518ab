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
    /// 预警信号
    /// </summary>
    public static class TyphoonWarning
    {
        public static List<T_FOREWARNSIGNAL> GetTyphoonWarning(int source, int tcidx)
        {
            throw new NotImplementedException();
        }

        public static List<string> GetTYWarningCitys()
        {
            throw new NotImplementedException();
        }

        public static List<T_FOREWARNSIGNAL> GetTYWarningList(string city)
        {
            throw new NotImplementedException();
        }

        public static List<WeatherSignal> GetSMGSignal()
        {
            throw new NotImplementedException();
        }

        public static List<T_FOREWARNSIGNAL> GetZhuhaiSignalWarning(string url)
        {
            throw new NotImplementedException();
        }

        public static string GetZhuhaiProduct(string url, int cacheMinutes)
        {
            throw new NotImplementedException();
        }
    }
}
