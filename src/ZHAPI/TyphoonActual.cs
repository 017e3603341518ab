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
    /// 台风实况
    /// </summary>
    public static class TyphoonActual
    {
        public static List<WINDTRACK> GetTyphoonRouteInfo(int source, int tcidx)
        {
            throw new NotImplementedException();
        }

        public static WINDRADII GetWindRadii(int tcidx, DateTime issuedate)
        {
            throw new NotImplementedException();
        }

        public static List<string> GetTyphoonActualIssuerList(int tcidx)
        {
            throw new NotImplementedException();
        }

        public static List<T_TYFORECAST> GetActualRouteByIssuerType(int tcidx, string issuer)
        {
            throw new NotImplementedException();
        }
    }
}
