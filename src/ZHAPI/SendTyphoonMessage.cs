/*
 * Sends a typhoon text message on behalf of a site user. The user's account is checked first, then
 * the text is posted to an SMS gateway under separate gateway credentials. Only a successful
 * gateway reply leads to a T_TYSHORTMESSAGE row, whose generated KEYID is returned. Delete removes
 * such a row after the same account check.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using DAL;
using Newtonsoft.Json.Linq;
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
        /// <summary>
        /// 核对用户后，用短信网关账户（account2/password2）发送并记录
        /// </summary>
        public static SendMessageResult Send(string account, string password, string account2, string password2, string message, int groupId)
        {
            string login = UserLogin.TaifengLogin(account, password);
            // Any login reply other than "OK" is passed back as MESSAGE, with SUCCESS false.
            if (login != "OK") return new SendMessageResult { MESSAGE = login };
            JObject answer;
            using (WebClient wc = new WebClient())
            {
                // Posts a form to the SmsGateway URL from app settings and reads the reply as
                // UTF-8 JSON.
                answer = JObject.Parse(Encoding.UTF8.GetString(wc.UploadValues(ConfigurationManager.AppSettings["SmsGateway"], new NameValueCollection
                {
                    { "account", account2 }, { "password", password2 }, { "group", groupId.ToString() }, { "message", message }
                })));
            }
            // The reply must hold a boolean success field. When it is false, the gateway's message
            // is returned and nothing is stored.
            if (!(bool)answer["success"]) return new SendMessageResult { MESSAGE = (string)answer["message"] };
            // Runs only after the gateway has accepted the text, so a failing insert throws with
            // the message already accepted. The stored ACCOUNT is the site user, not the gateway
            // account. Disposing the reader closes its connection.
            using (OracleDataReader dr = OracleHelper.ExecuteReader("INSERT INTO T_TYSHORTMESSAGE(MESSAGE, GROUPID, ACCOUNT, CREATTIME) VALUES(:message, :groupId, :account, :creattime) RETURNING KEYID",
                T_TYSHORTMESSAGE.Tunnel.connString, new OracleParameter(":message", message), new OracleParameter(":groupId", groupId),
                new OracleParameter(":account", account), new OracleParameter(":creattime", DateTime.Now)))
            {
                dr.Read();
                // The code expects RETURNING KEYID to arrive boxed as decimal, so it unboxes to
                // decimal before narrowing to int.
                return new SendMessageResult { SUCCESS = true, MESSAGE = "OK", KEYID = (int)(decimal)dr[0] };
            }
        }

        public static SendMessageResult Delete(int keyId, string account, string password)
        {
            string login = UserLogin.TaifengLogin(account, password);
            if (login != "OK") return new SendMessageResult { MESSAGE = login, KEYID = keyId };
            // Success means exactly one row was removed; zero rows is reported as a missing
            // message.
            bool deleted = T_TYSHORTMESSAGE.Tunnel.Delete("KEYID=:keyId", null, new OracleParameter(":keyId", keyId)) == 1;
            return new SendMessageResult { SUCCESS = deleted, MESSAGE = deleted ? "OK" : "短信不存在", KEYID = keyId };
        }
    }
}
