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
    /// 预报偏差分析
    /// </summary>
    public static class OffsetAnalysis
    {
        public static Dictionary<string, Dictionary<string, List<OFFSETAnalysis>>> GetTyphoonLastOffset(int tcidx, string[] issuer, DateTime start, DateTime end)
        {
            throw new NotImplementedException();
        }
    }
}
