namespace PRINENOR.Modules.GiftShop
{
    public partial class notice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
