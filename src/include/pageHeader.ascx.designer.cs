namespace Typhoon.include
{
    public partial class pageHeader
    {
        protected global::System.Web.UI.HtmlControls.HtmlTable pageMenuTable;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell home_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell gailushubao_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor gailushubao_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell typhoonQuery_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor typhoonQuery_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell bigBrige_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor bigBrige_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell weatherSort_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor weatherSort_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell typhoonWiki_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor typhoonWiki_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell zhuhaiMacao_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor zhuhaiMacao_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell scene_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor scene_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell typhoonGame_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor typhoonGame_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell numforecast_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor numforecast_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell typhoonWarning_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor typhoonWarning_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell lighting_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lighting_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell boat_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor boat_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell visiable_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor visiable_a;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell shareAbout_td;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor shareAboutA;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden appSettingHidden;
    }
}
