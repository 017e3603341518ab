/*
 * Code-behind for class visibility; Page_Load is empty, leaving markup and pageHeader.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Typhoon.web
{
    public partial class visibility : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
