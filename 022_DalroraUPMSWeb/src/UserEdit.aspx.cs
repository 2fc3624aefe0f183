/*
 * Adds a new operator account or edits an existing one, chosen by whether the UserID query string
 * is present (flag 1 for edit, 0 for add). On the first request Page_Load fills the role, shop and
 * employee lists. When editing, it also loads the user, selects its state, roles, shop privilege,
 * allowed shops and linked employee, and keeps the UserInfo in ViewState. btnSubmit_Click builds a
 * fresh UserInfo when adding or takes the ViewState copy when editing, then applies the form
 * values, validates them and calls User.AddUser or User.UpdateUser. The shop dropdown drives the
 * employee list, and picking an employee fills the account ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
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
    public class UserEdit : BasePage
    {
        public Dalrora.UPMS.Components.Model.UserInfo userInfo;
        /// <summary>
        /// This is not kept in ViewState; Page_Load recomputes it from the query string on every
        /// request, before btnSubmit_Click reads it on a postback.
        /// </summary>
        public int flag;
        private string userID;
        protected HtmlHead Head1;
        protected Literal Literal1;
        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected Label lblOperation;
        protected DropDownList ddlShops;
        protected DropDownList ddlEmployees;
        protected TextBox txtUserID;
        protected RequiredFieldValidator rfvUserID;
        protected TextBox txtPassword;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected CheckBoxList cklRoles;
        protected RadioButtonList rblShopPriv;
        protected CheckBoxList ckblShops;
        protected RadioButtonList rbnUserState;
        protected HtmlTableRow trNote;
        protected Label lblNote;
        protected Button btnSubmit;
        protected Label lblResult;
        protected Button btnCancel;
        protected ValidationSummary ValidationSummary1;

        private void Page_Load(object sender, EventArgs e)
        {
            userID = Request.QueryString["UserID"];
            if (!string.IsNullOrEmpty(userID))
                flag = 1;
            if (!Page.IsPostBack)
            {
                // Order matters: LoadEmployees reads ddlShops.SelectedValue, so shops must load
                // first. With the empty placeholder still selected, employees from all shops are
                // listed.
                this.LoadRoles();
                this.LoadShops();
                this.LoadEmployees();
                // The allowed-shops list starts disabled and is enabled only when the shop
                // privilege is "3".
                this.ckblShops.Enabled = false;

                if (flag == 1)
                {
                    userInfo = Dalrora.UPMS.Components.User.GetUserInfo(userID);
                    if (string.IsNullOrEmpty(userInfo.UserID) || userInfo.UserID == "administrator")
                    {
                        JsHelper.Alert_Back("该用户不存在或已经删除!");
                        Response.End();
                    }

                    this.txtUserID.Text = userInfo.UserID;
                    // This is a masked display value only; when editing, save takes the password
                    // from the stored UserInfo, not from this box.
                    this.txtPassword.Text = "******";

                    //用户状态
                    try
                    {
                        rbnUserState.ClearSelection();
                        // FindByValue returns null when no item matches, and the empty catch then
                        // leaves nothing selected instead of failing the page. The sections below
                        // use the same pattern.
                        rbnUserState.Items.FindByValue(userInfo.State.ToString()).Selected = true;
                    }
                    catch{ }

                    //用户角色
                    try
                    {
                        DataTable dtRoles = Dalrora.UPMS.Components.User.GetUserRoles(userID);
                        // Every role the user holds is ticked, even though btnSubmit_Click accepts
                        // exactly one; role IDs that are not in the list are skipped.
                        for (int i = 0; i < dtRoles.Rows.Count; i++)
                        {
                            string roleId = dtRoles.Rows[i]["RoleID"].ToString();
                            if (cklRoles.Items.FindByValue(roleId) != null)
                                cklRoles.Items.FindByValue(roleId).Selected = true;
                        }
                    }
                    catch { }

                    //管理权限
                    try
                    {
                        rblShopPriv.ClearSelection();
                        rblShopPriv.Items.FindByValue(userInfo.ShopPriv).Selected = true;
                        if (rblShopPriv.SelectedValue == "3")
                            ckblShops.Enabled = true;
                    }
                    catch { }

                    //用户允许登录的门店
                    if (userInfo.ShopPriv == "3")
                    {
                        try
                        {
                            DataTable dtShopsCanLogin = Dalrora.UPMS.Components.User.GetUserCanLoginShops(userID);
                            ckblShops.ClearSelection();
                            for (int i = 0; i < dtShopsCanLogin.Rows.Count; i++)
                            {
                                string shopCode = dtShopsCanLogin.Rows[i]["Shop_Code"].ToString();
                                string shopName = dtShopsCanLogin.Rows[i]["Shop_Name"].ToString();
                                if (ckblShops.Items.FindByValue(shopCode) != null)
                                    ckblShops.Items.FindByValue(shopCode).Selected = true;
                            }
                        }
                        catch { }
                    }

                    //对应员工
                    DataTable dtEmps = Employee.GetEmployeeDataList("Employee_Code='" + (userInfo.EmployeeNo ?? string.Empty).Replace("'", "''") + "'", "Employee_Code ASC");
                    // The employee code is quoted with single quotes doubled, and a null
                    // EmployeeNo becomes an empty code. On a match, the employee's shop is
                    // selected first and LoadEmployees is rebuilt for that shop, because the
                    // employee can be selected only once it is in the list.
                    if (dtEmps != null && dtEmps.Rows.Count > 0)
                    {
                        string shopCode = dtEmps.Rows[0]["Shop_Code"].ToString();

                        this.ddlShops.ClearSelection();
                        ListItem shopItem = this.ddlShops.Items.FindByValue(shopCode);
                        if (shopItem != null)
                            shopItem.Selected = true;
                        this.LoadEmployees();

                        this.ddlEmployees.ClearSelection();
                        ListItem empItem = this.ddlEmployees.Items.FindByValue(userInfo.EmployeeNo);
                        if (empItem != null)
                            empItem.Selected = true;
                    }
                    else
                    {
                        // Without a matching employee the form cannot be saved, because submit
                        // stays disabled.
                        Response.Write("该操作员绑定的员工信息无效或已丢失！");
                        this.btnSubmit.Enabled = false;
                    }

                    // The shop and employee choice is fixed in edit mode. btnSubmit_Click keeps
                    // the EmployeeNo from the UserInfo stored in ViewState just below, so that
                    // type has to be serializable.
                    this.ddlShops.Enabled = false;
                    this.ddlEmployees.Enabled = false;

                    //角色编辑时应该需要的信息
                    this.ViewState["UserInfo"] = userInfo;
                    // The account ID and password cannot be typed over here, though
                    // btnSubmit_Click still reads the ID back from txtUserID.
                    this.txtUserID.ReadOnly = true;
                    this.txtPassword.ReadOnly = true;

                    //如果是系统预设的系统管理员 admin
                    if (this.userID == "admin" && base.userID != "administrator")
                    {
                        this.trNote.Visible = true;
                        this.lblNote.Text = "不允许编辑系统管理员！";
                        this.btnSubmit.Enabled = false;
                    }
                }
            }
            if (flag == 0)
            {
                if (!this.IsPostBack) this.CurrLocation1.InnerText = this.CurrLocation1.InnerText + "/添加操作员";
                this.lblOperation.Text = "添加操作员";
            }
            else
            {
                if (!this.IsPostBack) this.CurrLocation1.InnerText = this.CurrLocation1.InnerText + "/编辑操作员";
                this.lblOperation.Text = "编辑操作员";
            }
        }

        //加载门店
        private void LoadShops()
        {
            this.ddlShops.Items.Add(new ListItem("==门店==", ""));
            // Shop code '000' is left out of both the dropdown and the allowed-shops checklist,
            // and the dropdown's first item has an empty value. Setting SelectedValue to "001"
            // below needs a shop with that code in the list, or ListControl throws
            // ArgumentOutOfRangeException.
            DataTable dtShops = Shop.GetShopDataList("Shop_Code<>'000'", "Shop_Code ASC");
            foreach (DataRow drItem in dtShops.Rows)
            {
                string shopCode = drItem["Shop_Code"].ToString();
                string shopName = drItem["Shop_Name"].ToString();
                this.ddlShops.Items.Add(new ListItem(shopName, shopCode));
                this.ckblShops.Items.Add(new ListItem(shopName, shopCode));
            }
            // This preselects shop "001" for new operators; an edit replaces it with the operator's
            // saved shops.
            this.ckblShops.SelectedValue = "001";
        }

        //加载员工
        private void LoadEmployees()
        {
            // The list is cleared first because this runs again whenever the shop changes, and
            // items would otherwise pile up.
            this.ddlEmployees.Items.Clear();
            this.ddlEmployees.Items.Add(new ListItem("==员工==", ""));
            string shopCode = this.ddlShops.SelectedValue;
            // Employee code '0000' is always excluded. With shop 002 chosen, the condition becomes
            // Employee_Code<>'0000' AND Shop_Code='002'.
            string condition = "Employee_Code<>'0000'";
            if (!string.IsNullOrEmpty(shopCode))
            {
                condition += " AND Shop_Code='" + shopCode.Replace("'", "''") + "'";
            }
            DataTable dtEmployees = Employee.GetEmployeeDataList(condition, "Employee_Code ASC");
            foreach (DataRow drItem in dtEmployees.Rows)
            {
                string employeeCode = drItem["Employee_Code"].ToString();
                string employeeName = drItem["Employee_Name"].ToString();
                // Items show as "code/name" but carry only the code as their value, and that value
                // becomes the user's EmployeeNo on add.
                this.ddlEmployees.Items.Add(new ListItem(employeeCode + "/" + employeeName, employeeCode));
            }
        }

        //加载角色
        private void LoadRoles()
        {
            DataTable dtRoles = Dalrora.UPMS.Components.Role.GetRoleDataList();
            this.cklRoles.DataSource = dtRoles;
            this.cklRoles.DataTextField = "RoleName";
            this.cklRoles.DataValueField = "RoleID";
            this.cklRoles.DataBind();
        }

        public void ddlShops_OnSelectedIndexChanged(Object sender, EventArgs e)
        {
            this.LoadEmployees();
        }

        protected void ddlEmployees_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The account ID defaults to the chosen employee's code; choosing the empty first item
            // clears it.
            this.txtUserID.Text = this.ddlEmployees.SelectedValue;
        }

        public void btnSubmit_Click(Object sender, EventArgs e)
        {
            // When adding, the password and employee come from the form; when editing, both stay
            // as stored in the ViewState copy.
            if (this.flag == 0)
            {
                userInfo = new Dalrora.UPMS.Components.Model.UserInfo();
                userInfo.Password = txtPassword.Text.Trim();
                userInfo.EmployeeNo = this.ddlEmployees.SelectedValue;
            }
            else
            {
                userInfo = (Dalrora.UPMS.Components.Model.UserInfo)this.ViewState["UserInfo"];
            }

            // UserID is read from the text box in both modes.
            userInfo.UserID = this.txtUserID.Text.Trim();
            // "administrator" is refused both as the edited user and as the ID being saved, so an
            // add cannot create it either.
            if (this.userID == "administrator" || userInfo.UserID == "administrator")
            {
                JsHelper.Alert(this.Page, "该用户不存在或已经删除!");
                return;
            }
            // "admin" may be edited or created only when base.userID is "administrator".
            if ((this.userID == "admin" || userInfo.UserID == "admin") && base.userID != "administrator")
            {
                JsHelper.Alert(this.Page, "不允许编辑系统管理员！");
                return;
            }
            // A state must be selected: Byte.Parse throws on an empty value, and this line is
            // outside the try below.
            userInfo.State = Byte.Parse(this.rbnUserState.SelectedValue);
            userInfo.ShopPriv = this.rblShopPriv.SelectedValue;
            if (string.IsNullOrEmpty(userInfo.ShopPriv))
            {
                JsHelper.Alert(this.Page, "请明确该用户可登录的门店！");
                return;
            }

            //角色
            List<string> roleList = new List<string>();
            foreach (ListItem licItem in this.cklRoles.Items)
            {
                if (licItem.Selected)
                {
                    roleList.Add(licItem.Value);
                }
            }

            //可登录的门店
            List<string> shopsList = new List<string>();
            // Allowed shops are collected only for privilege "3"; otherwise an empty array is
            // passed on.
            if (userInfo.ShopPriv == "3")
            {
                foreach (ListItem licItem in this.ckblShops.Items)
                {
                    if (licItem.Selected)
                    {
                        shopsList.Add(licItem.Value);
                    }
                }
            }

            // Exactly one role is accepted; both none and more than one are rejected.
            if (roleList.Count == 0)
            {
                JsHelper.Alert(this.Page, "必须为该用户指定至少一个角色！");
                return;
            }
            if (roleList.Count > 1)
            {
                JsHelper.Alert(this.Page, "只能为该用户指定1个角色！");
                return;
            }
            if (string.IsNullOrEmpty(userInfo.UserID))
            {
                JsHelper.Alert(this.Page, "登录账号不能为空！");
                return;
            }
            // When editing, this checks the stored password, because the text box is not read.
            if (string.IsNullOrEmpty(userInfo.Password))
            {
                JsHelper.Alert(this.Page, "登录密码不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(userInfo.EmployeeNo))
            {
                JsHelper.Alert(this.Page, "必须选择一个员工！");
                return;
            }

            try
            {
                if (this.flag == 0)//添加
                {
                    // New accounts start with empty text fields, the current time as their
                    // creation time and a login count of 0.
                    userInfo.Nickname = string.Empty;
                    userInfo.Email = string.Empty;
                    userInfo.CreateTime = DateTime.Now;
                    userInfo.Remark = string.Empty;
                    userInfo.LastLoginTime = DateTime.Parse("1900-1-1");
                    userInfo.LastLoginIP = string.Empty;
                    userInfo.LoginCount = 0;

                    // Only one account is allowed per employee: an existing user with the same
                    // EmployeeNo blocks the add.
                    DataTable dt = Dalrora.UPMS.Components.User.GetUserDataList("EmployeeNo='" + userInfo.EmployeeNo.Replace("'", "''") + "'");
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        JsHelper.Alert(this.Page, "已经为该员工创建过登录账号，不能重复创建！");
                        return;
                    }

                    string msg = null;
                    if (Dalrora.UPMS.Components.User.AddUser(userInfo, roleList.ToArray(), shopsList.ToArray(), ref msg))
                    {
                        // After a successful add, the employee, roles, account ID and password are
                        // cleared and the state is reset to "1" for the next entry. The shop
                        // selections are left as they were.
                        this.ddlEmployees.ClearSelection();
                        this.cklRoles.ClearSelection();
                        this.rbnUserState.SelectedValue = "1";
                        this.txtUserID.Text = string.Empty;
                        this.txtPassword.Text = string.Empty;
                        JsHelper.Alert(this.Page, "添加成功！");
                    }
                    else
                    {
                        JsHelper.Alert(this.Page, "保存失败！" + msg);
                    }
                }
                else//编辑
                {
                    string msg = null;
                    if (Dalrora.UPMS.Components.User.UpdateUser(userInfo, roleList.ToArray(), shopsList.ToArray(), ref msg))
                    {
                        JsHelper.Alert(this.Page, "保存成功！");
                    }
                    else
                    {
                        JsHelper.Alert(this.Page, "保存失败！" + msg);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while saving is reported as a plain failure.
                JsHelper.Alert(this.Page, "保存失败！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("UserEditList.aspx");
        }
        protected void rblShopPriv_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This only toggles whether the list can be used; its ticks stay as they were.
            if (rblShopPriv.SelectedValue == "3")
                this.ckblShops.Enabled = true;
            else
                this.ckblShops.Enabled = false;
        }
    }
}
