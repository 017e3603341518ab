namespace Typhoon.web.zhuhaiMacao
{
    public partial class index
    {
        protected global::Typhoon.include.pageHeader pageHeader;
    }
}
