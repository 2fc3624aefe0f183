namespace PRINENOR.FX.Upgrade.Web
{
    public partial class new_packages
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.Repeater rpMain;

        protected global::System.Web.UI.WebControls.Label lblNote;
    }
}
