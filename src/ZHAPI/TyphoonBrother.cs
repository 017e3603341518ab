using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;
using ZHAPI.Model;

namespace ZHAPI.Typhoon
{
    /// <summary>
    /// 相似路径台风
    /// </summary>
    public class TyphoonBrother
    {
        public TyphoonBasicInfo[] GetTyphoonBrother(int source, int tcidx, int samelnglat, double maxGap, int sortBy)
        {
            throw new NotImplementedException();
        }
    }
}
