/*
 * Adds a new role, or edits the one given by the RoleID query string. Page_Load decides between
 * add and edit on every request. On the first request in edit mode, it fills the form and keeps
 * the role's state flag and original name in view state. btnSubmit_Click reads those back to call
 * UpdateRole, or calls AddRole with state 1 for a new role.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Utils;
using Dalrora.UPMS.WebComponents;

namespace Dalrora.UPMS.Web
{
    public class RoleEdit : BasePage
    {
        private int roleID;
        /// <summary>
        /// 0 means add and 1 means edit. It is worked out again from the query string on every
        /// request.
        /// </summary>
        public int flag = 0;

        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected Label lblOperation;
        protected TextBox txtRoleName;
        protected RequiredFieldValidator rfvRoleName;
        protected TextBox txtRoleDesc;
        protected Button btnSubmit;
        protected Label lblResult;
        protected Button btnCancel;
        protected ValidationSummary ValidationSummary2;

        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.roleID = int.Parse(Request.QueryString["RoleID"]);
            }
            catch
            {
                this.roleID = -1;
            }

            // Only -1, the parse-failure marker, means add; any other number, including 0, is
            // treated as an existing role.
            if (this.roleID != -1)
            {
                flag = 1;
            }

            //编辑
            if (!Page.IsPostBack && flag == 1)
            {
                DataRow row = Role.GetRoleRow(this.roleID);
                if (row == null)
                {
                    JsHelper.Alert_Back("该记录不存在或已经删除!");
                    // Response.End stops the page, so the field reads below never run on a null
                    // row.
                    Response.End();
                }
                // Text is HTML-encoded when saved, so it is decoded here for display to avoid
                // encoding it twice on the next save.
                this.txtRoleName.Text = Server.HtmlDecode(row["RoleName"].ToString());
                this.txtRoleDesc.Text = Server.HtmlDecode(row["RoleDesc"].ToString());
                // The name box is locked for the role whose name matches this literal.
                if (this.txtRoleName.Text == "系统管理员")
                {
                    txtRoleName.Enabled = false;
                }
                // These values are kept so the update can preserve the role's state flag and pass
                // the old name alongside the new one.
                ViewState["RoleStateFlag"] = row["StateFlag"];
                ViewState["RoleName"] = row["RoleName"].ToString();
            }

            if (flag == 0)
            {
                if (!Page.IsPostBack) CurrLocation1.InnerText += "/添加角色";
                lblOperation.Text = "添加角色";
            }
            else
            {
                if (!Page.IsPostBack) CurrLocation1.InnerText += "/编辑角色";
                lblOperation.Text = "编辑角色";
            }
        }

        /// <summary>
        /// 添加或修改
        /// </summary>
        public void btnSubmit_Click(object sender, System.EventArgs e)
        {
            // Stops before saving when any validator on the page fails.
            if (!Page.IsValid)
            {
                JsHelper.Alert(this.Page, "表单数据未通过校验！");
                return;
            }
            // After encoding, "|" is removed and ASCII commas become full-width commas; for
            // example, "a|b,c" is saved as "ab，c".
            string roleName = Server.HtmlEncode(this.txtRoleName.Text.Trim()).Replace("|", "").Replace(",", "，");
            string roleDesc = Server.HtmlEncode(this.txtRoleDesc.Text.Trim());
            int stateFlag = 1;
            try
            {
                string msg = string.Empty;
                if (flag == 0)
                {
                    if (Role.AddRole(roleName, roleDesc, stateFlag, ref msg))
                    {
                        // Reloads the current path without RoleID, so the page opens again as an
                        // empty add form.
                        JsHelper.Alert_Redirect("添加成功!", Request.CurrentExecutionFilePath);
                    }
                    else
                    {
                        JsHelper.Alert(this.Page, "添加失败：" + msg);
                    }
                }
                else
                {
                    // These reads need the view-state values stored on the first edit request, and
                    // the cast expects the stored state flag to be an int.
                    stateFlag = (int)ViewState["RoleStateFlag"];
                    string oldRoleName =ViewState["RoleName"].ToString();
                    if (Role.UpdateRole(roleID, roleName, oldRoleName, roleDesc, stateFlag, ref msg))
                    {
                        JsHelper.Alert(this.Page, "保存成功!");
                    }
                    else
                    {
                        JsHelper.Alert(this.Page, "保存失败：" + msg);
                    }
                }
            }
            catch (Exception)
            {
                JsHelper.Alert(this.Page, "保存失败!");
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("RoleEditList.aspx", true);
        }
    }
}
