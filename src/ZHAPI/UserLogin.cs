/*
 * Checks and creates accounts in TUSER, comparing the MD5 hashes that FormsAuthentication makes.
 * Both methods answer "OK" or a reason.
 */
using System.Web.Security;
using Oracle.ManagedDataAccess.Client;
using ZHAPI.DATATABLE;

namespace ZHAPI
{
    /// <summary>
    /// 用户登录：编辑、预报发布和短信都用这一个检查
    /// </summary>
    public static class UserLogin
    {
        private static string Hash(string password)
        {
            // The hash comes back as uppercase hex, so a stored PASSWORD must be in that form for
            // TaifengLogin to match.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
        }

        /// <returns>"OK" 或失败原因</returns>
        public static string TaifengLogin(string account, string password)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)) return "用户名或密码为空";
            TUSER user = TUSER.Tunnel.getModel("USERNAME=:username", new OracleParameter(":username", account));
            if (user == null) return "用户不存在";
            // The comparison is ordinal, so the case of the stored hex matters.
            return user.PASSWORD == Hash(password) ? "OK" : "密码错误";
        }

        /// <returns>"OK" 或失败原因</returns>
        public static string NewUser(string user, string password)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password)) return "用户名或密码为空";
            if (TUSER.Tunnel.getModel("USERNAME=:username", new OracleParameter(":username", user)) != null) return "用户已存在";
            return TUSER.Tunnel.Add(new TUSER { USERNAME = user, PASSWORD = Hash(password) }) ? "OK" : "添加失败";
        }
    }
}
