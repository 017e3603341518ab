/*
 * Adds, edits and deletes points of the actual track (source 0) together with their wind radii,
 * after checking the account through UserLogin. Grade, Beaufort scale and distance are computed
 * from the wind and the position. The editing methods answer "OK" or a reason.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using DAL;
using ZHAPI.DATATABLE;

namespace ZHAPI
{
    /// <summary>
    /// 实况路径（来源 0）编辑
    /// </summary>
    public class TyphoonEditor
    {
        /// <summary>
        /// 调用者地址是否在 EditorIP 中
        /// </summary>
        public static bool CheckIP()
        {
            // An address matches only if it equals one comma-separated entry exactly, because the
            // entries are not trimmed.
            return ConfigurationManager.AppSettings["EditorIP"].Split(',').Contains(HttpContext.Current.Request.UserHostAddress);
        }

        private static string Radii(int[] radii)
        {
            // Null radii are stored as null, and {100,90,80,70} is stored as "100,90,80,70".
            return radii == null ? null : string.Join(",", radii);
        }

        /// <summary>
        /// 写入路径点及其风圈：等级、风级、到珠海的距离由程序计算
        /// </summary>
        private static string Save(bool isNew, string[] passport, int tcidx, DateTime issuedate, double[] lnglat, double wind, double airpressure, double movespeed,
            int[] sevenRadii, int[] tenRadii, int[] twelveRadii)
        {
            // passport[0] is the account and passport[1] the password; a failed login returns its
            // reason before anything is written.
            string login = UserLogin.TaifengLogin(passport[0], passport[1]);
            if (login != "OK") return login;
            var point = new WINDTRACK
            {
                SOURCE = 0, TCIDX = tcidx, ISSUEDATE = issuedate, LONGITUDE = lnglat[0], LATITUDE = lnglat[1], WIND = wind,
                WINDSCALE = TyphoonActual.GetScale(wind), TCLEVEL = TyphoonActual.GetLevel(wind), AIRPRESSURE = airpressure, MOVESPEED = movespeed,
                TOCENTER = Coordinate.Distance(lnglat[0], lnglat[1], 113.5767, 22.2707)
            };
            var radii = new WINDRADII { TCIDX = tcidx, ISSUEDATE = issuedate, SEVENRADII = Radii(sevenRadii), TENRADII = Radii(tenRadii), TWELVERADII = Radii(twelveRadii) };
            // Because && stops early, no radii row is added when adding the track point fails, and
            // the answer is 添加失败.
            if (isNew) return WINDTRACK.Tunnel.Add(point) && WINDRADII.Tunnel.Add(radii) ? "OK" : "添加失败";
            if (!WINDTRACK.Tunnel.Update(point)) return "路径点不存在";
            // When updating the radii reports false, adding a radii row is tried instead, so an
            // edited point that had no radii gets some.
            return WINDRADII.Tunnel.Update(radii) || WINDRADII.Tunnel.Add(radii) ? "OK" : "风圈保存失败";
        }

        public string NewActualPoint(string[] passport, int tcidx, DateTime issuedate, double[] lnglat, double wind, double airpressure, double movespeed, int[] sevenRadii, int[] tenRadii, int[] twelveRadii)
        {
            return Save(true, passport, tcidx, issuedate, lnglat, wind, airpressure, movespeed, sevenRadii, tenRadii, twelveRadii);
        }

        public string EditActualPoint(string[] passport, int tcidx, DateTime issuedate, double[] lnglat, double wind, double airpressure, double movespeed, int[] sevenRadii, int[] tenRadii, int[] twelveRadii)
        {
            return Save(false, passport, tcidx, issuedate, lnglat, wind, airpressure, movespeed, sevenRadii, tenRadii, twelveRadii);
        }

        public string DelActualPoint(string[] passport, int tcidx, DateTime issuedate)
        {
            string login = UserLogin.TaifengLogin(passport[0], passport[1]);
            if (login != "OK") return login;
            // The radii are deleted first and that result is ignored, so a point without radii can
            // still be deleted. Only the track delete decides the answer, and it must remove
            // exactly one row.
            WINDRADII.Tunnel.Delete(new WINDRADII { TCIDX = tcidx, ISSUEDATE = issuedate });
            return WINDTRACK.Tunnel.Delete(new WINDTRACK { SOURCE = 0, TCIDX = tcidx, ISSUEDATE = issuedate }) == 1 ? "OK" : "路径点不存在";
        }
    }
}
