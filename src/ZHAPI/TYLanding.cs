/*
 * Lists all landing records with their typhoon's number and names, newest landing first.
 */
using System.Collections.Generic;
using DAL;
using ZHAPI.Model;

namespace ZHAPI.Typhoon
{
    /// <summary>
    /// 登陆台风
    /// </summary>
    public static class TYLanding
    {
        /// <summary>
        /// The inner join drops any landing whose TCIDX has no row in T_TYPHOON.
        /// </summary>
        private static readonly OracleTunnel<LANDING_TYPHOON> landings = new OracleTunnel<LANDING_TYPHOON>(
            "(SELECT l.*, t.TCNO, t.CNAME, t.ENAME FROM T_TYLANDING l JOIN T_TYPHOON t ON t.TCIDX=l.TCIDX) l");

        /// <summary>
        /// 全部登陆记录及台风名称，由新到旧
        /// </summary>
        public static List<LANDING_TYPHOON> GetAllLandingTyphoon()
        {
            return landings.getList(null, "*", null, "LANDTIME DESC");
        }
    }
}
