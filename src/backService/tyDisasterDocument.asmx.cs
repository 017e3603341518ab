/*
 * Exposes script-callable web methods over the typhoon disaster-document table. Methods that write
 * first check passport[0] and passport[1] with UserLogin.TaifengLogin, and return false unless it
 * answers "OK"; the read methods take no passport. Single records are found by KEYID through
 * T_TYDISASTERDOCUMENT.Tunnel with a bound Oracle parameter, then edited in place and written
 * back. List queries go to TYDisasterDocument and come back as JSON strings. CheckTyphoonHasDoc
 * scans the table directly to report which of the requested typhoon indexes have documents.
 */
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using ZHAPI;
using ZHAPI.DATATABLE;
namespace Typhoon.backService
{
    /// <summary>
    /// tyDisasterDocument 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class tyDisasterDocument : System.Web.Services.WebService
    {
        [WebMethod]
        public bool NewTyphoonDisasterDocument(string[] passport, int tcidx, string docorigin, DateTime disas_start, DateTime disas_end, string title, string docContent, string disastertype,
            string disasterlocal)
        {
            // passport must hold at least two entries, account then password; any answer other
            // than "OK" ends the call with false before anything is saved.
            if (UserLogin.TaifengLogin(passport[0], passport[1]) != "OK") return false;
            return ZHAPI.TYDisasterDocument.SaveTyphoonDisasterDocument(tcidx, docorigin, disas_start, disas_end, title, docContent, disastertype, disasterlocal);
        }
        [WebMethod]
        public T_TYDISASTERDOCUMENT GetTyphoonDisasterDocument(string keyId)
        {
            // The key is bound as :keyId rather than spliced into the SQL text.
            var res = T_TYDISASTERDOCUMENT.Tunnel.getModel("KEYID=:keyId",
                new OracleParameter(":keyId", keyId));
            return res;
        }
        [WebMethod]
        public bool SaveTyphoonDisasterDocument(string[] passport, string keyId, string docorigin, DateTime disas_start, DateTime disas_end, string title, string docContent,
            string disastertype, string disasterlocal)
        {
            if (UserLogin.TaifengLogin(passport[0], passport[1]) != "OK") return false;
            var res = T_TYDISASTERDOCUMENT.Tunnel.getModel("KEYID=:keyId",
                new OracleParameter(":keyId", keyId));
            // An unknown keyId leaves nothing to update, so the call returns false instead of
            // creating a record.
            if (res != null)
            {
                // Every editable column is overwritten, so callers must send all fields, not only
                // the changed ones; KEYID and tcidx keep their stored values.
                res.DOCUMENT_ORIGIN = docorigin;
                res.DISASTER_START = disas_start;
                res.DISASTER_END = disas_end;
                res.DOCUMENT_TITLE = title;
                res.DOCUMENT_CONTENT = docContent;
                res.DISASTER_LOCAL = disasterlocal;
                res.DISASTER_TYPE = disastertype;
                return T_TYDISASTERDOCUMENT.Tunnel.Update(res);
            }
            return false;
        }

        [WebMethod]
        public bool RemoveDocumentFromDB(string[] passport, string keyId)
        {
            if (UserLogin.TaifengLogin(passport[0], passport[1]) != "OK") return false;
            var res = T_TYDISASTERDOCUMENT.Tunnel.getModel("KEYID=:keyId",
                new OracleParameter(":keyId", keyId));
            // Delete must report exactly one affected row for success; a missing key returns false
            // without calling Delete.
            return res != null && T_TYDISASTERDOCUMENT.Tunnel.Delete(res) == 1;
        }
        [WebMethod]
        public string GetDisasterDocument(int filter)
        {
            // Json.NET serializes the result here, so script callers receive a JSON string they
            // must parse themselves.
            return JsonConvert.SerializeObject(TYDisasterDocument.GetDisasterDocument(filter));
        }
        [WebMethod]
        public string GetTyphoonDisasterDoc(int tcidx)
        {
            return JsonConvert.SerializeObject(TYDisasterDocument.GetTyphoonDisasterDoc(tcidx));
        }
        /// <summary>
        /// 检查一批台风是否存在于灾情文档表中。
        /// </summary>
        /// <param name="tcidx"></param>
        /// <returns></returns>
        [WebMethod]
        public int[] CheckTyphoonHasDoc(int[] tcidx)
        {
            // Matches are collected in read order and repeats are skipped, so each requested index
            // with at least one document appears once.
            var tcidxs = new List<int>();
            using (OracleDataReader reader =
                DAL.OracleHelper.ExecuteReader($"select tcidx from {T_TYDISASTERDOCUMENT.Tunnel.TableName}",
                T_TYDISASTERDOCUMENT.Tunnel.connString))
            {
                while (reader.Read())
                {
                    // The column value is unboxed as decimal before narrowing, so it must arrive
                    // as a decimal; for example 1905m becomes int 1905.
                    var index = (int)(decimal)reader[0];
                    // Example: input [3, 7, 9] with table rows 7, 3, 7 returns [7, 3].
                    if (tcidx.Contains(index) && !tcidxs.Contains(index))
                    {
                        tcidxs.Add(index);
                    }
                }
            }
            return tcidxs.ToArray();
        }
    }
}
