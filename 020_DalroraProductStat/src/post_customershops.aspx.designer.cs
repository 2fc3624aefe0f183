namespace Dalrora.ProductStat
{
    public partial class post_customershops
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
