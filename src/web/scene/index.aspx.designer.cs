namespace Typhoon.web.scene
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
