namespace PRINENOR.FX.Upgrade.Web
{
    public partial class package_install
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.HiddenField hfPackageFile;

        protected global::System.Web.UI.WebControls.HiddenField hfPackageName;

        protected global::System.Web.UI.WebControls.HiddenField hfAdvProcessPage;
    }
}
