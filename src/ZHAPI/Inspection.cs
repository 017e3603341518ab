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
    /// 预报检验
    /// </summary>
    public static class Inspection
    {
        public static Dictionary<string, double?[]> GetPositionalErrorByIssuetype(int year, int[] tcidx, string[] issuetype, int[][] hourRange)
        {
            throw new NotImplementedException();
        }

        public static List<int> GetTcidxCombinIssuetype(int year, string[] issuetype)
        {
            throw new NotImplementedException();
        }
    }
}
