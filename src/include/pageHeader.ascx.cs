/*
 * Shared header control that hides menu entries according to the FTYPE 2 setup JSON. Page_Load
 * takes that record from the PAGELOADSETTUP cache or loads it and caches it for a day. It then
 * copies the raw text into appSettingHidden. For each top-level property whose value is 0, it
 * finds the control of that name in pageMenuTable and hides the control's parent. For example,
 * {"home_a":0} hides home_a's parent, and any nonzero value leaves it shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DAL;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json.Linq;

namespace Typhoon.include
{
    public partial class pageHeader : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ZHAPI.DATATABLE.WIKIDocument settup = DAL.MyCacheManager.Get("PAGELOADSETTUP") as ZHAPI.DATATABLE.WIKIDocument;
            if (settup == null)
            {
                settup = ZHAPI.DATATABLE.WIKIDocument.Tunnel.getModel("FTYPE=2");
                DAL.MyCacheManager.Add("PAGELOADSETTUP", settup, TimeSpan.FromDays(1));
            }

            JObject json = JObject.Parse(settup.CONTENT);
            appSettingHidden.Value = settup.CONTENT;
            foreach (JToken item in json.Children())
            {
                JProperty jp = (JProperty)item;

                // The (int) cast throws if a value is not numeric, so every property must hold an
                // integer.
                if ((int)jp.Value == 0)
                {
                    Control ct = pageMenuTable.FindControl(jp.Name);
                    if (ct != null)
                        ct.Parent.Visible = false;
                }
            }
        }
    }
}
