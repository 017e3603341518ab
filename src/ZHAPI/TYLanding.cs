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
    /// 登陆台风
    /// </summary>
    public static class TYLanding
    {
        public static List<LANDING_TYPHOON> GetAllLandingTyphoon()
        {
            throw new NotImplementedException();
        }
    }
}
