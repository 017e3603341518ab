/*
 * Code-behind for the default page; Page_Load is empty, so the page shows its markup and
 * pageHeader.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZHAPI.DATATABLE;
using Oracle.ManagedDataAccess.Client;
using DAL;

namespace Typhoon
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
