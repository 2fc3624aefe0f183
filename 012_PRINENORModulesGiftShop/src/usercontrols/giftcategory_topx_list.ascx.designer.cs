namespace PRINENOR.Modules.GiftShop.usercontrols
{
    public partial class giftcategory_topx_list
    {
        protected global::System.Web.UI.WebControls.Repeater rpMain;

        protected global::System.Web.UI.WebControls.Label lblHidden;
    }
}
