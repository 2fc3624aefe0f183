namespace PRINENOR.FX.Upgrade.Web
{
    public partial class upgrade
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    }
}
