namespace Typhoon.web.bridge
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
