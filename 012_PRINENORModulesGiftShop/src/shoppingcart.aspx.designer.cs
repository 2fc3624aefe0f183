namespace PRINENOR.Modules.GiftShop
{
    public partial class shoppingcart
    {
        protected global::System.Web.UI.WebControls.Repeater rpMain;
    }
}
