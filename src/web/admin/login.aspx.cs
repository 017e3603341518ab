/*
 * Admin login page with the same gate: port 82 or 8086, or a local request to localhost. Any other
 * request is answered with 禁止访问！ and ended.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Typhoon.web.admin
{
    public partial class login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Request.Url.Port != 82 && HttpContext.Current.Request.Url.Port != 8086 && (HttpContext.Current.Request.Url.Host != "localhost" || !HttpContext.Current.Request.IsLocal))
            {
                Response.Clear();
                Response.Write("禁止访问！");
                Response.End();
            }
        }
    }
}
