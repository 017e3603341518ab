/*
 * HTTP handler that exports one observed field of automatic stations at a single time as an Excel
 * response. It reads field, issued, title, unit and decimal from the query string and turns issued
 * into a time. It loads the T_LOCALOBTMIND rows for exactly that time and joins each row to its
 * station name in T_OBTCODE_ZH. It scales the chosen field and collects OBTVAL rows, then passes
 * them with four column definitions to ExcelHelper.ICollection2Excel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using ZHAPI.DATATABLE;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using DAL;



namespace Typhoon.backService
{
    /// <summary>
    /// awsoutput 的摘要说明
    /// </summary>
    public class awsoutput : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "application/vnd.ms-excel";
            string field = context.Request.QueryString["field"];
            // long.Parse throws if issued is missing or not an integer, and float.Parse below does
            // the same for decimal, so both parameters are required.
            long issued = long.Parse(context.Request.QueryString["issued"]);
            string title = context.Request.QueryString["title"];
            string unit = context.Request.QueryString["unit"];
            // decimal is a multiplier, not a digit count. For example, decimal=0.1 and a stored T
            // of 253 give VAL of about 25.3, since float cannot hold 25.3 exactly.
            float decimalpoint = float.Parse(context.Request.QueryString["decimal"]);



            DateTime ISSUED = new DateTime(1970, 1, 1);
            // issued counts seconds from 1970-01-01 00:00 with no time-zone conversion. For
            // example, issued=86400 gives 1970-01-02 00:00, which must equal ddatetime exactly to
            // match.
            ISSUED = ISSUED.AddSeconds(issued);


            List<OBTVAL> vals = new List<OBTVAL>();

            // All station mappings are loaded once, then searched linearly for each observation
            // row.
            List<T_OBTCODE_ZH> obtMaps = T_OBTCODE_ZH.Tunnel.getList();

            foreach (T_LOCALOBTMIND v in T_LOCALOBTMIND.Tunnel.getList("ddatetime=:ddatetime", "*", new OracleParameter(":ddatetime", OracleDbType.Date, ISSUED, ParameterDirection.Input)))
            {
                T_OBTCODE_ZH map = obtMaps.FirstOrDefault(o => o.OBTID == v.OBTID);
                // Observations whose station has no mapping are left out of the export.
                if (map == null)
                    continue;

                OBTVAL val;

                // The chain picks one column by exact, case-sensitive name, and every branch
                // differs only in the property read. Any other field value reaches the final
                // continue for every row, so the export has no data rows.
                if (field == "T")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.T * decimalpoint
                    };
                }
                else if (field == "MAXT")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.MAXT * decimalpoint
                    };
                }
                else if (field == "MINT")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.MINT * decimalpoint
                    };
                }
                else if (field == "MINV")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.MINV * decimalpoint
                    };
                }
                else if (field == "U")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.U * decimalpoint
                    };
                }
                else if (field == "WD2DF")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.WD2DF * decimalpoint
                    };
                }
                else if (field == "WD10DF")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.WD10DF * decimalpoint
                    };
                }
                else if (field == "WD10MAXDF")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.WD10MAXDF * decimalpoint
                    };
                }
                else if (field == "WD3SMAXDF")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.WD3SMAXDF * decimalpoint
                    };
                }
                else if (field == "R01H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R01H * decimalpoint
                    };
                }
                else if (field == "R02H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R02H * decimalpoint
                    };
                }
                else if (field == "R03H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R03H * decimalpoint
                    };
                }
                else if (field == "R06H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R06H * decimalpoint
                    };
                }
                else if (field == "R12H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R12H * decimalpoint
                    };
                }
                else if (field == "R24H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R24H * decimalpoint
                    };
                }
                else if (field == "R48H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R48H * decimalpoint
                    };
                }
                else if (field == "R72H")
                {
                    val = new OBTVAL
                    {
                        ISSUED = ISSUED,
                        OBTID = v.OBTID,
                        OBTNAME = map.OBTNAME,
                        VAL = v.R72H * decimalpoint
                    };
                }
                else
                    continue;


                vals.Add(val);
            }

            // The first argument of each execlColumn is the same string as an OBTVAL property
            // name.
            List<DAL.execlColumn> cols = new List<execlColumn>();
            cols.Add(new execlColumn("ISSUED", "时间", 5000));
            cols.Add(new execlColumn("OBTID", "编号", 3000));
            cols.Add(new execlColumn("OBTNAME", "站名", 6000));
            // The value column's header is title followed directly by unit. For example, "Temp"
            // and "(C)" give "Temp(C)".
            cols.Add(new execlColumn("VAL", title + unit, 3000));

            
            DAL.ExcelHelper.ICollection2Excel<OBTVAL>(vals, "自动站查询结果", false, true, cols, 0, false);


        }

        /// <summary>
        /// Returning false keeps ASP.NET from reusing one handler instance across requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One exported row. Its property names are the strings passed to execlColumn in
    /// ProcessRequest.
    /// </summary>
    class OBTVAL
    {
        public DateTime ISSUED { get; set; }
        public string OBTID { get; set; }
        public string OBTNAME { get; set; }
        public float VAL { get; set; }
    }



}
