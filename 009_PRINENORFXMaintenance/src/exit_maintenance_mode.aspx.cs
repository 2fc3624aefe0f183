/*
 * Leaves maintenance mode after checking the maintenance password again. The typed password is
 * encrypted with TripleDES and compared to the stored encrypted value. Only on a match is
 * SYSTEM_RUN_MODE set to "1" in the database. The maintenance session key is then cleared and the
 * system configuration is reloaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRINENOR.FX.Maintenance.WebBase;

namespace PRINENOR.FX.Maintenance
{
    public class exit_maintenance_mode :BasePage_Admin
    {
        protected HtmlForm Form1;
        protected TextBox txtPassword;
        protected Button btnSubmit;
        protected Label lblNote;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string pwd = txtPassword.Text.Trim();
            string pwdEncrypted = PRINENOR.Utils.SecurityHelper.Encrypt(pwd, PRINENOR.Utils.CryptProvider.TripleDes);

            //从数据库中获取存储的密码，请注意判断，防止出错
            string pwdStored = PRINENOR.FX.Core.Config.SystemConfig.BizConfig.GetConfigItemValueFromDB("SYSTEM_MAINTENANCE_PWD");

            // The check compares ciphertexts, so it can only match when Encrypt gives the same
            // output for the same input.
            if (pwdStored != pwdEncrypted)
            {
                lblNote.Text = "维护密码错误！";
                return;
            }

            // A failed update returns before the session is cleared, so the user stays logged in
            // to maintenance.
            if (!PRINENOR.FX.Core.Config.SystemConfig.BizConfig.UpdateConfigItemToDB("SYSTEM_RUN_MODE", "1"))
            {
                lblNote.Text = "退出维护模式失败！";
                return;
            }

            if (Session["SYSTEM_MAINTENANCE_LOGININFO"] != null)
            {
                Session["SYSTEM_MAINTENANCE_LOGININFO"] = null;
            }

            ReloadSystemConfig();

            //使用管理后台账户。 防止“当前账户”被锁定而无法正常使用
            try
            {
                // Any exception here is swallowed, so the success message below is still written.
                PRINENOR.FX.Core.Business.DBUtils.ExecuteNonQuery("UPDATE EvvilioCN_SysMembership_Users SET State='2' WHERE UserID='administrator'");
            }
            catch
            { }

            Response.Write("已退出维护模式！");
            // Response.End stops the page here, so the form and label are not rendered after
            // success.
            Response.End();
        }
    }
}
