namespace Typhoon.web.wiki
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
