namespace Typhoon.web.about
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
