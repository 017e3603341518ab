namespace Typhoon.web.query
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
