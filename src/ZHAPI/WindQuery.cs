using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI.AWS
{
    /// <summary>
    /// 站点风速估算
    /// </summary>
    public static class WindQuery
    {
        public static float[] CalculateOBTWind(string obtId, string tcLevel, double[] center, double[][] path)
        {
            throw new NotImplementedException();
        }
    }
}
