/*
 * Lets an operator set a new password for the user named by the UserID query string. On the first
 * request Page_Load checks that the user exists and is not "administrator", then shows the ID
 * read-only. It also locks the form when the target is "admin" and base.userID is not
 * "administrator". On postback btnSubmit_Click repeats those checks, compares the two entries,
 * passes the new password to User.ChangePassword and reports the outcome through JsHelper alerts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Utils;
using Dalrora.UPMS.WebComponents;

namespace Dalrora.UPMS.Web
{
    public class ChangePassword : BasePage
    {
        private string userID;
        protected HtmlHead Head1;
        protected Literal Literal1;
        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected TextBox txtUserID;
        protected RequiredFieldValidator rfvRoleName;
        protected TextBox txtNewPassword;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtReNewPassword;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected HtmlTableRow trNote;
        protected Label lblNote;
        protected Button btnSubmit;
        protected Label lblResult;
        protected Button btnCancel;
        protected ValidationSummary ValidationSummary2;

        private void Page_Load(object sender, EventArgs e)
        {
            // This is read on every request, not only the first, because btnSubmit_Click runs
            // after Page_Load on the postback and relies on this field.
            this.userID = Request.QueryString["UserID"];
            if (!Page.IsPostBack)
            {
                Dalrora.UPMS.Components.Model.UserInfo userInfo = Dalrora.UPMS.Components.User.GetUserInfo(userID);
                if (string.IsNullOrEmpty(userInfo.UserID) || userInfo.UserID == "administrator")
                {
                    JsHelper.Alert_Back("该用户不存在或已经删除!");
                    // Response.End stops the request here, so none of the form setup below runs
                    // for a missing or reserved user.
                    Response.End();
                }

                this.txtUserID.Text = userID;
                this.txtUserID.ReadOnly = true;

                //如果是系统预设的系统管理员 admin，administrator为超级管理员，不属于系统可管理的对象
                if (this.userID == "admin" && base.userID != "administrator")
                {
                    this.trNote.Visible = true;
                    this.lblNote.Text = "不允许修改系统管理员的密码！";
                    this.btnSubmit.Enabled = false;
                }
            }
        }

        public void btnSubmit_Click(Object sender, EventArgs e)
        {
            // Both entries are trimmed, so "abc " and "abc" count as equal, and the trimmed value
            // is the one saved.
            string newPwd = this.txtNewPassword.Text.Trim();
            string reNewPwd = this.txtReNewPassword.Text.Trim();

            // The comparison runs only for a non-empty new password; an empty one goes on to
            // ChangePassword without being compared here.
            if (newPwd.Length > 0 && newPwd != reNewPwd)
            {
                JsHelper.Alert(this.Page, "两次输入的密码不一致!");
                return;
            }

            Dalrora.UPMS.Components.Model.UserInfo userInfo = Dalrora.UPMS.Components.User.GetUserInfo(userID);
            // Page_Load checked these only on the first request, so they are repeated here before
            // anything is changed.
            if (userInfo == null || string.IsNullOrEmpty(userInfo.UserID) || userInfo.UserID == "administrator")
            {
                JsHelper.Alert(this.Page, "该用户不存在或已经删除!");
                return;
            }
            if (this.userID == "admin" && base.userID != "administrator")
            {
                JsHelper.Alert(this.Page, "不允许修改系统管理员的密码！");
                return;
            }

            try
            {
                string msg = string.Empty;
                bool result = Dalrora.UPMS.Components.User.ChangePassword(userID, newPwd, ref msg);
                if (result)
                {
                    JsHelper.Alert(this.Page, "密码修改成功！");
                }
                else
                {
                    JsHelper.Alert(this.Page, "密码修改失败：" + msg);
                }
            }
            catch
            {
                // Any exception from ChangePassword is reported as a plain failure, without its
                // message.
                JsHelper.Alert(this.Page, "密码修改失败！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("UserEditList.aspx");
        }
    }
}
