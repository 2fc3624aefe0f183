namespace PRINENOR.FX.Upgrade.Web
{
    public partial class package_upload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.FileUpload fuFile;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_note;

        protected global::System.Web.UI.WebControls.Label lblNote;

        protected global::System.Web.UI.WebControls.Button btnUpload;
    }
}
