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
    /// 台风影响记录
    /// </summary>
    public class TyphoonEffective
    {
        public List<T_SWCM_TYPHOON_EFFECT> getAllTyphoonEffect()
        {
            throw new NotImplementedException();
        }
    }
}
