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
    /// 台风查询
    /// </summary>
    public static class TyphoonQuery
    {
        public static TyphoonBasicInfo[] GetLastTyphoon()
        {
            throw new NotImplementedException();
        }

        public static List<TyphoonBasicInfo> GetTyphoonBasicInfo(int source, int year)
        {
            throw new NotImplementedException();
        }

        public static List<TyphoonBasicInfo> GetTyphoonByName(int source, string tcnoOrName)
        {
            throw new NotImplementedException();
        }

        public static List<TyphoonBasicInfo> GetTyphoonByGeometry(int source, double[][][][] region, int[] regionType, int[] years, int[] months, string[] level)
        {
            throw new NotImplementedException();
        }
    }
}
