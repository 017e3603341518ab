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
    /// 卫星云图
    /// </summary>
    public static class SatellitePic
    {
        public static List<DateTime> GetLastTime(string satellitetype, string area)
        {
            throw new NotImplementedException();
        }
    }
}
