namespace Dalrora.ProductStat
{
    public partial class post_customerinfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;
    }
}
