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
    /// 台风短信
    /// </summary>
    public static class SendTyphoonMessage
    {
        public static SendMessageResult Send(string account, string password, string account2, string password2, string message, int groupId)
        {
            throw new NotImplementedException();
        }

        public static SendMessageResult Delete(int keyId, string account, string password)
        {
            throw new NotImplementedException();
        }
    }
}
