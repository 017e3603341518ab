namespace Typhoon.web
{
    public partial class lightning
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
