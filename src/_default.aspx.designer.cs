namespace Typhoon
{
    public partial class _default
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
