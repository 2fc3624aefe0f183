/*
 * Adds a new operator account or edits an existing one, linking it to an employee and a set of
 * roles. Page_Load reads the mode from the UserID query string on every request, fills the role
 * and employee lists, and in edit mode loads the user, ticks its roles and saves the loaded
 * UserInfo in view state. btnSubmit_Click, which runs after Page_Load, builds or restores that
 * UserInfo, requires at least one role and passes it to AddUser or UpdateUser.
 */
namespace Dalrora.UPMS.Web
{
    using Dalrora.UPMS.Components;
    using Dalrora.UPMS.Components.Controls;
    using Dalrora.UPMS.Components.Model;
    using Dalrora.UPMS.Components.Utils;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Dalrora.UPMS.WebComponents;

    public class UserEdit_WithEmployee : BasePage
    {
        /// <summary>
        /// 0 means add and 1 means edit. Page_Load sets it from the query string on each request
        /// because field values do not survive a postback.
        /// </summary>
        public int flag;
        protected Literal Literal1;
        protected HtmlHead Head1;
        protected Button btnCancel;
        protected Button btnSubmit;
        protected CheckBoxList cklRoles;
        protected CurrLocation CurrLocation1;
        protected HtmlForm form1;
        protected Label lblOperation;
        protected Label lblResult;
        protected RequiredFieldValidator rfvUserID;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtPassword;
        protected TextBox txtUserID;
        private string userID;
        public UserInfo userInfo;
        protected ValidationSummary ValidationSummary1;
        protected DropDownList ddLstEmployee;

        public void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.flag == 0)
            {
                this.userInfo = new UserInfo();
            }
            else
            {
                // Edit mode reuses the object saved on first load, so properties this form does
                // not show keep their loaded values; the password also stays as loaded, since only
                // the add branch assigns it.
                this.userInfo = (UserInfo)this.ViewState["UserInfo"];
            }
            this.userInfo.UserID = this.txtUserID.Text.Trim();
            // SelectedValue is an Employee_Code, as bound in LoadEmployees.
            this.userInfo.EmployeeNo = this.ddLstEmployee.SelectedValue;

            List<string> roles = new List<string>();
            foreach (ListItem item in cklRoles.Items)
            {
                if (item.Selected)
                    roles.Add(item.Value);
            }
            // With no role ticked, the handler alerts and returns before any save is attempted.
            if (roles.Count == 0)
            {
                JsHelper.Alert_Back("必须为该用户指定至少一个角色！");
                return;
            }
            try
            {
                if (this.flag == 0)
                {
                    this.userInfo.Password = this.txtPassword.Text.Trim();
                    // 本页不选可登录门店，取 UserEdit 的默认：本人所在门店
                    this.userInfo.ShopPriv = "1";
                    // A new account gets fixed defaults: state 1, zero logins and a last-login
                    // time of 1900-01-01.
                    this.userInfo.Nickname = string.Empty;
                    this.userInfo.Email = string.Empty;
                    this.userInfo.CreateTime = DateTime.Now;
                    this.userInfo.Remark = string.Empty;
                    this.userInfo.LastLoginTime = DateTime.Parse("1900-1-1");
                    this.userInfo.LastLoginIP = string.Empty;
                    this.userInfo.LoginCount = 0;
                    this.userInfo.State = 1;
                    string message = null;
                    // A false result adds the message returned through the ref parameter to the
                    // failure alert.
                    if (Dalrora.UPMS.Components.User.AddUser(this.userInfo, roles.ToArray(), null, ref message))
                    {
                        JsHelper.Alert(this.Page, "保存成功！");
                    }
                    else
                    {
                        JsHelper.Alert_Back("保存失败！" + message);
                    }
                }
                else
                {
                    string message = null;
                    if (Dalrora.UPMS.Components.User.UpdateUser(this.userInfo, roles.ToArray(), null, ref message))
                    {
                        JsHelper.Alert(this.Page, "保存成功！");
                    }
                    else
                    {
                        JsHelper.Alert_Back("保存失败！" + message);
                    }
                }
            }
            catch (Exception)
            {
                // The exception details are dropped, and only the generic failure text is shown.
                JsHelper.Alert_Back("保存失败！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("UserEditList.aspx");
        }

        private void LoadEmployees()
        {
            // The filter leaves out the employee with code '0000' and sorts by code; each item's
            // value is the code that is saved as EmployeeNo.
            this.ddLstEmployee.DataSource = Employee.GetEmployeeDataList("Employee_Code<>'0000'", "Employee_Code ASC");
            this.ddLstEmployee.DataTextField = "Employee_Name";
            this.ddLstEmployee.DataValueField = "Employee_Code";
            this.ddLstEmployee.DataBind();
        }

        private void LoadRoles()
        {
            DataTable roleDataList = Role.GetRoleDataList();
            this.cklRoles.DataSource = roleDataList;
            this.cklRoles.DataTextField = "RoleName";
            // Role items are keyed by RoleID so that the RoleID strings from GetUserRoles can find
            // and tick them.
            this.cklRoles.DataValueField = "RoleID";
            this.cklRoles.DataBind();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.userID = base.Request.QueryString["UserID"];
            if (!string.IsNullOrEmpty(this.userID))
            {
                this.flag = 1;
            }
            if (!base.Page.IsPostBack)
            {
                // Both lists are bound before the user is loaded, because FindByValue below can
                // only select items that already exist.
                this.LoadRoles();
                this.LoadEmployees();
                if (this.flag == 1)
                {
                    this.userInfo = Dalrora.UPMS.Components.User.GetUserInfo(this.userID);
                    // An empty UserID, which marks a user that was not found, and the
                    // administrator account are both refused, and ending the response stops the
                    // form from rendering.
                    if (string.IsNullOrEmpty(this.userInfo.UserID) || (this.userInfo.UserID == "administrator"))
                    {
                        JsHelper.Alert_Back("该用户不存在或已经删除!");
                        base.Response.End();
                    }
                    else
                    {
                        this.txtUserID.Text = this.userInfo.UserID;
                        // The password box only shows a mask. It is read-only, and the submit
                        // handler does not copy it back in edit mode.
                        this.txtPassword.Text = "******";
                        // If the stored employee code is missing from the list, the dropdown keeps
                        // its first item selected, and a save would store that item.
                        if (this.ddLstEmployee.Items.FindByValue(this.userInfo.EmployeeNo) != null)
                            this.ddLstEmployee.Items.FindByValue(this.userInfo.EmployeeNo).Selected = true;
                        // Errors while reading roles are swallowed, which leaves the role boxes
                        // unticked.
                        try //设置Role
                        {
                            DataTable table = Dalrora.UPMS.Components.User.GetUserRoles(userID);
                            for (int i = 0; i < table.Rows.Count; i++)
                            {
                                string roleid = table.Rows[i]["RoleID"].ToString();
                                if (cklRoles.Items.FindByValue(roleid) != null)
                                    cklRoles.Items.FindByValue(roleid).Selected = true;
                            }
                        }
                        catch { }
                        // btnSubmit_Click reads this back on the postback in edit mode.
                        this.ViewState["UserInfo"] = this.userInfo;
                        this.txtUserID.ReadOnly = true;
                        this.txtPassword.ReadOnly = true;
                    }
                }
            }
            // The location suffix is added on the first request only; the caption keeps it in view
            // state.
            if (this.flag == 0)
            {
                if (!this.IsPostBack) this.CurrLocation1.InnerText = this.CurrLocation1.InnerText + "/添加操作员";
                // The heading label is set on every request, not only on the first one.
                this.lblOperation.Text = "添加操作员";
            }
            else
            {
                if (!this.IsPostBack) this.CurrLocation1.InnerText = this.CurrLocation1.InnerText + "/编辑操作员";
                this.lblOperation.Text = "编辑操作员";
            }
        }
    }
}
