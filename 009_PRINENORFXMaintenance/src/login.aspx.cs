/*
 * Maintenance sign-in page, derived from BasePage rather than BasePage_Admin. It checks the
 * password the same way exit_maintenance_mode does. On success it sets the
 * SYSTEM_MAINTENANCE_LOGININFO session key, which logout and exit_maintenance_mode later null, and
 * then redirects to default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using PRINENOR.FX.Maintenance.WebBase;

namespace PRINENOR.FX.Maintenance
{
    public class login : BasePage
    {
        protected HtmlForm Form1;
        protected TextBox txtPassword;
        protected Button btnCheckPwd;
        protected Label lblNote;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnCheckPwd_Click(object sender, EventArgs e)
        {
            string pwd = txtPassword.Text.Trim();
            string pwdEncrypted = PRINENOR.Utils.SecurityHelper.Encrypt(pwd, PRINENOR.Utils.CryptProvider.TripleDes);

            //从数据库中获取存储的密码，请注意判断，防止出错
            string pwdStored = PRINENOR.FX.Core.Config.SystemConfig.BizConfig.GetConfigItemValueFromDB("SYSTEM_MAINTENANCE_PWD");

            if (pwdStored != pwdEncrypted)
            {
                lblNote.Text = "维护密码错误！";
                return;
            }
            // The value is today's date as invariant yyyy-MM-dd text; the other pages shown only
            // test this key for null or clear it.
            Session["SYSTEM_MAINTENANCE_LOGININFO"] = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            Response.Redirect("default.aspx", true);

        }
    }
}
