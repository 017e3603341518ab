/*
 * Thin web-service front for editing typhoon track data. Each method forwards its arguments
 * unchanged to TyphoonEditor or TyphoonForecast and returns their result. A fresh TyphoonEditor is
 * created for each point call, so no editor state carries over between requests.
 */
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using ZHAPI;
using ZHAPI.DATATABLE;
namespace Typhoon.backService
{
    /// <summary>
    /// typhoonEdit 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class typhoonEdit : System.Web.Services.WebService
    {
        [WebMethod]
        public bool CheckIP()
        {
            return TyphoonEditor.CheckIP();
        }

        [WebMethod]
        public string PublicTyphoonForcastInfoList(string user, string passwd, string tcno, DateTime issuedate, string forcastJson)
        {
            // Credentials arrive here as separate user and passwd values, not as the passport
            // array that the point methods take.
            return TyphoonForecast.PublicTyphoonForcastInfoList(user, passwd, tcno, issuedate, forcastJson);
        }
        [WebMethod]
        public string NewActualPoint(string[] passport, int action, int tcidx, DateTime issuedate, double[] lnglat, double wind, double airpressure, double movespeed,
            int[] sevenRadii, int[] tenRadii, int[] twelveRadii)
        {
            // action picks the operation: 1 calls NewActualPoint and 2 calls EditActualPoint, both
            // with the same argument list.
            if (action == 1)
            {
                return new TyphoonEditor().NewActualPoint(passport, tcidx,
                    issuedate, lnglat, wind, airpressure, movespeed,
                    sevenRadii, tenRadii, twelveRadii);
            }
            else if (action == 2)
            {
                return new TyphoonEditor().EditActualPoint(passport, tcidx,
                    issuedate, lnglat, wind, airpressure, movespeed,
                    sevenRadii, tenRadii, twelveRadii);
            }
            // Any other action value returns null without creating a TyphoonEditor.
            return null;
        }
        [WebMethod]
        public string DelActualPoint(string[] passport, int tcidx, DateTime issuedate)
        {
            // Points are identified by tcidx together with issuedate; no other point fields are
            // needed to delete.
            return new TyphoonEditor().DelActualPoint(passport, tcidx, issuedate);
        }
    }
}
