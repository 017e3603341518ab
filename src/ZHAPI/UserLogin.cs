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
    /// 用户登录
    /// </summary>
    public static class UserLogin
    {
        public static string TaifengLogin(string account, string password)
        {
            throw new NotImplementedException();
        }

        public static string NewUser(string user, string password)
        {
            throw new NotImplementedException();
        }
    }
}
