namespace Typhoon.web.ecForecast
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
