namespace Typhoon.web
{
    public partial class visibility
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
