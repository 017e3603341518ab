namespace Typhoon.web.typhoonSignal
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
