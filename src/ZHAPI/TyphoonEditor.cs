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
    /// 实况路径编辑
    /// </summary>
    public class TyphoonEditor
    {
        public static bool CheckIP()
        {
            throw new NotImplementedException();
        }

        public string NewActualPoint(string[] passport, int tcidx, DateTime issuedate, double[] lnglat, double wind, double airpressure, double movespeed, int[] sevenRadii, int[] tenRadii, int[] twelveRadii)
        {
            throw new NotImplementedException();
        }

        public string EditActualPoint(string[] passport, int tcidx, DateTime issuedate, double[] lnglat, double wind, double airpressure, double movespeed, int[] sevenRadii, int[] tenRadii, int[] twelveRadii)
        {
            throw new NotImplementedException();
        }

        public string DelActualPoint(string[] passport, int tcidx, DateTime issuedate)
        {
            throw new NotImplementedException();
        }
    }
}
