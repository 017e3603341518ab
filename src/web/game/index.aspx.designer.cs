namespace Typhoon.web.game
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
