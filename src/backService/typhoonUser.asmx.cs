/*
 * Web-service front for accounts: both methods pass their arguments straight to UserLogin and
 * return its string reply. The other services treat the reply "OK" from TaifengLogin as a passed
 * check.
 */
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using ZHAPI;
using ZHAPI.DATATABLE;
namespace Typhoon.backService
{
    /// <summary>
    /// typhoonUser 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class typhoonUser : System.Web.Services.WebService
    {

        [WebMethod]
        public string TaifengLogin(string account, string password)
        {
            return UserLogin.TaifengLogin(account, password);
        }
        [WebMethod]
        public string NewUser(string user, string password)
        {
            return UserLogin.NewUser(user, password);
        }
    }
}
