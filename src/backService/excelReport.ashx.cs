/*
 * Turns a query-string request into a spreadsheet export of typhoon data. The action parameter
 * picks one of three queries. Each branch fetches rows through TyphoonQuery or TyphoonActual and
 * builds an ordered list of execlColumn entries, each pairing a property name with a Chinese
 * header. It then hands the rows, an export name and the columns to ExcelHelper.ICollection2Excel.
 * The source parameter goes to every query, while value carries the branch-specific argument: a
 * year, a typhoon index, or URL-encoded JSON.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZHAPI;
using ZHAPI.DATATABLE;
using ZHAPI.Model;
using DAL;
using Newtonsoft.Json;
using System.Web.SessionState;

namespace Typhoon.backService
{
    /// <summary>
    /// excelReport 的摘要说明
    /// </summary>
    public class excelReport : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string action = context.Request.QueryString["action"];
            string value = context.Request.QueryString["value"];
            // source is parsed before the action is checked, so a missing or non-numeric source
            // makes int.Parse throw for every action.
            int source = int.Parse(context.Request.QueryString["source"]);
            // Actions other than "0", "1" and "3" match no branch and produce no export.
            if (action == "0")//年查询
            {
                int year;
                // A non-numeric year skips the export entirely; the export name is built from the
                // year, so 2018 gives "Typhoon2018".
                if (int.TryParse(value, out year))
                {
                    List<TyphoonBasicInfo> model = TyphoonQuery.GetTyphoonBasicInfo(source, year);
                    List<execlColumn> LeadList = new List<execlColumn>();
                    LeadList.Add(new execlColumn("TCNO", "编号"));
                    LeadList.Add(new execlColumn("CNAME", "中文名", 2500));
                    LeadList.Add(new execlColumn("ENAME", "英文名", 4000));
                    LeadList.Add(new execlColumn("StartTime", "开始时间", 5000));
                    LeadList.Add(new execlColumn("EndTime", "结束时间", 5000));
                    ExcelHelper.ICollection2Excel<TyphoonBasicInfo>(model, "Typhoon" + year, false, true, LeadList);
                }
            }
            else if (action == "1")//路径查询
            {
                List<execlColumn> LeadList = new List<execlColumn>();
                LeadList.Add(new execlColumn("ISSUEDATE", "发布时间", 5000));
                LeadList.Add(new execlColumn("LONGITUDE", "经度", 2000));
                LeadList.Add(new execlColumn("LATITUDE", "纬度", 2000));
                LeadList.Add(new execlColumn("TCLEVEL", "强度", 2000));
                LeadList.Add(new execlColumn("WIND", "中心风速m/s", 3000));
                LeadList.Add(new execlColumn("WINDSCALE", "级别", 2000));
                LeadList.Add(new execlColumn("MOVESPEED", "移动速度Km/h", 3500));
                LeadList.Add(new execlColumn("MOVEDIR", "移动方向", 2000));
                LeadList.Add(new execlColumn("AIRPRESSURE", "中心气压hPa", 3000));
                LeadList.Add(new execlColumn("TOCENTER", "距离珠海Km", 3000));
                // Unlike the year branch, value is parsed with int.Parse here, so a non-numeric
                // index throws.
                int tcidx = int.Parse(value);
                // Sorting newest first puts the latest point at index 0, and the next line reads
                // its year, so the route must contain at least one point.
                List<WINDTRACK> model = TyphoonActual.GetTyphoonRouteInfo(source, tcidx).OrderByDescending(t => t.ISSUEDATE).ToList();
                // The basic-info list is fetched per year, so the typhoon is found by matching
                // TCIDX within the year of its latest point; its number and Chinese name then form
                // the export name.
                TyphoonBasicInfo basicmodel = TyphoonQuery.GetTyphoonBasicInfo(source, model[0].ISSUEDATE.Year).Find(t => t.TCIDX == tcidx);
                ExcelHelper.ICollection2Excel<WINDTRACK>(model, basicmodel.TCNO + basicmodel.CNAME + "台风", false, true, LeadList);
            }
            else if (action == "3")
            {
                // value is URL-decoded before Json.NET reads it into the query condition, whose
                // fields are then passed in the order GetTyphoonByGeometry expects.
                TyQuryCondition condition = JsonConvert.DeserializeObject<TyQuryCondition>(System.Web.HttpUtility.UrlDecode(value));
                List<TyphoonBasicInfo> model = TyphoonQuery.GetTyphoonByGeometry(source, condition.region, condition.regionType, condition.years, condition.months, condition.level);
                List<execlColumn> LeadList = new List<execlColumn>();
                LeadList.Add(new execlColumn("TCNO", "编号", 2500));
                LeadList.Add(new execlColumn("CNAME", "中文名", 2000));
                LeadList.Add(new execlColumn("ENAME", "英文名", 2000));
                LeadList.Add(new execlColumn("StartTime", "生成时间", 5000));
                LeadList.Add(new execlColumn("EndTime", "停编时间", 5000));
                LeadList.Add(new execlColumn("WINDSPEED", "最大风速m/s", 3500));
                LeadList.Add(new execlColumn("TCLEVEL", "最大级别", 2000));
                ExcelHelper.ICollection2Excel<TyphoonBasicInfo>(model, "台风高级查询", false, true, LeadList);
            }
        }

        public bool IsReusable
        {
            get
            {
                // false makes ASP.NET create a new handler for each request, as the year branch
                // and route branch share nothing between calls.
                return false;
            }
        }
    }
}
