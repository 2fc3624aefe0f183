/*
 * Lets the signed-in user set which privileges of one module a role holds, along with two
 * role-wide flags for data access and data export. On the first request, Page_Load reads RoleID
 * and ModuleID from the query string and fills the two flag checkboxes from the role row. It then
 * builds a checkbox tree from the privileges the current user holds in that module, pre-checks the
 * ones the role already has, and binds the module list. The module ID is kept in view state, so
 * btnSubmit_Click can save the checked nodes and flags on postback against the same role and
 * module.
 */
using System;
using System.Data;
using System.Collections.Generic;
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
    public class GrantPrivileges : BasePage
    {
        /// <summary>
        /// Holds the signed-in user's privileges in the current module and is filled on the first
        /// request only. Its ParentID column links the rows into the tree that LoadRootNotes and
        /// AddChildNotes walk.
        /// </summary>
        public DataTable UserAllPrivilegesOfModule;
        /// <summary>
        /// Holds the IDs of privileges the role already has in the module. They are compared as
        /// strings against each node's Value to decide which nodes start checked.
        /// </summary>
        public List<string> privilegeIDs;

        /// <summary>
        /// This field is not kept in view state, so it is parsed again from the query string on
        /// every request, postbacks included.
        /// </summary>
        private int roleID;

        protected HtmlHead Head1;
        protected Literal Literal1;
        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected Label lblOperation;
        protected Label lblRoleName;
        protected Label lblRoleDesc;
        protected Label lblModuleInfo;
        protected Repeater rpModules;
        protected Label lblNote_Module;
        protected Label lblNote;
        protected TreeView TreeView1;
        protected CheckBox ckbDataPriv;
        protected CheckBox ckbDataExportPriv;
        protected Button btnSubmit;
        protected Label lblResult;

        /// <summary>
        /// 模块ID
        /// </summary>
        public int ModuleID
        {
            // The value is cast straight from view state, so it must be set on the first request
            // before any postback reads it. Every first-request path that does not redirect
            // assigns it.
            get { return (int)ViewState["ModuleID"]; }
            set { ViewState["ModuleID"] = value; }
        }

        #region 页面载入
        /// <summary>
        /// 页面载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A missing or non-numeric RoleID writes an inline error box and ends the
                // response, so no later code runs with roleID left at 0.
                this.roleID = int.Parse(Request.QueryString["RoleID"]);
            }
            catch {
                Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[RoleID]传递错误！</div>");
                Response.End();
            }
            if(!Page.IsPostBack){
                DataRow row = Role.GetRoleRow(this.roleID);
                // Response.End stops the page here, so the field reads below never run on a null
                // row.
                if (row == null)
                {
                    JsHelper.Alert_Back("该角色不存在或已经删除!");
                    Response.End();
                }
                this.lblRoleName.Text = row["RoleName"].ToString();
                this.lblRoleDesc.Text= row["RoleDesc"].ToString();
                // The box is ticked only when the column's text is exactly "1"; null, DBNull or
                // any other value leaves it unticked. The export flag below follows the same rule.
                if (row["HasGlobalDataPrivs"] != null && row["HasGlobalDataPrivs"] != DBNull.Value && row["HasGlobalDataPrivs"].ToString() == "1")
                {
                    this.ckbDataPriv.Checked = true;
                }
                else
                {
                    this.ckbDataPriv.Checked = false;
                }
                if (row["HasDataExportPrivs"] != null && row["HasDataExportPrivs"] != DBNull.Value && row["HasDataExportPrivs"].ToString() == "1")
                {
                    this.ckbDataExportPriv.Checked = true;
                }
                else
                {
                    this.ckbDataExportPriv.Checked = false;
                }

                try
                {
                    this.ModuleID = int.Parse(Request.QueryString["ModuleID"]);
                }
                catch
                {
                    // -1 marks that no module was chosen, which the branch below tests for.
                    this.ModuleID = -1;
                }
                if (this.ModuleID == -1)
                {
                    DataTable dt = Module.GetModuleDataList();
                    int rows = dt.Rows.Count;
                    // With exactly one module there is nothing to choose, so the page redirects to
                    // itself with that module's ID and the tree loads directly. With zero or
                    // several modules, the user is asked to pick one and the tree is hidden.
                    if (rows == 1)
                    {
                        Response.Redirect(Request.CurrentExecutionFilePath + "?RoleID=" + this.roleID.ToString() + "&ModuleID=" + dt.Rows[0]["ModuleID"].ToString(), true);
                    }
                    else
                    {
                        this.lblNote.Text = "<div style='padding:5px;line-height:150%;font-size:14px;'>请选择一个模块，以便对当前角色赋予该模块下内容的管理权限！</div>";
                        this.TreeView1.Visible = false;
                    }
                }
                else
                {
                    this.TreeView1.Visible = true;
                    UserAllPrivilegesOfModule = this.GetUserAllPrivilegesOfModule();

                    // This must be loaded before the tree is built, because LoadRootNotes and
                    // AddChildNotes read it to decide which nodes start checked.
                    privilegeIDs = Role.GetPrivilegeIDsOfRole(roleID, ModuleID);

                    // The submit button is made visible only when there is tree data to grant.
                    // Otherwise an administrator is told the module has no privilege data, and any
                    // other user is told they hold no management rights in it.
                    if (this.UserAllPrivilegesOfModule.Rows.Count > 0)
                    {
                        LoadRootNotes();
                        this.lblModuleInfo.Text = "[" + Dalrora.UPMS.Components.Module.GetModuleNameByID(this.ModuleID) + "]模块下的节点权限数据";
                        this.btnSubmit.Visible = true;
                    }
                    else if (this.isAdministrator)
                    {
                        this.lblNote.Text = "<div style='padding:5px;font-size:14px;'>模块[" + Dalrora.UPMS.Components.Module.GetModuleNameByID(this.ModuleID) + "]下没有权限数据！</div>";
                    }
                    else
                    {
                        this.lblNote.Text = "<div style='padding:5px;font-size:14px;'>您没有对模块[" + Dalrora.UPMS.Components.Module.GetModuleNameByID(this.ModuleID) + "]中内容的管理权限！</div>";
                    }

                }
                //加载模块
                LoadModules();
            }
            // The attribute is added on every request, postbacks included, so the client click
            // handler stays attached to the rendered tree.
            TreeView1.Attributes.Add("onclick", "OnCheckEvent()");
        }

        /// <summary>
        /// 获得用户某模块下的获得权限
        /// </summary>
        /// <returns>权限表</returns>
        private DataTable GetUserAllPrivilegesOfModule()
        {
            // The lookup uses the signed-in user's ID, so the tree offers only privileges the
            // granting user holds in this module.
            return Dalrora.UPMS.Components.User.GetUserAllPrivilegesOfModule(this.userID, this.ModuleID);
        }

        /// <summary>
        /// 加载子节点
        /// </summary>
        /// <param name="parentID">父节点ID</param>
        /// <param name="parentNode">父节点</param>
        private void AddChildNotes(int parentID, TreeNode parentNode)
        {
            // Selects the children of parentID with a filter expression. An empty result ends the
            // recursion for this branch.
            DataRow[] rows = UserAllPrivilegesOfModule.Select(" ParentID=" + parentID);
            int count = rows.Length;
            TreeNode node;
            DataRow row;
            if (count > 0)
            {
                // The sort order is decided from the first child only. If it is a page or button,
                // all siblings are selected again sorted by PrivilegeName ascending; otherwise
                // they keep the table's order. The second select uses the same filter, so count
                // still matches.
                if (rows[0]["PrivilegeType"].ToString() == Privilege.PrivilegeType.PrivilegePage.ToString("d") || rows[0]["PrivilegeType"].ToString()== Privilege.PrivilegeType.PrivilegeButton.ToString("d"))
                {
                    rows = UserAllPrivilegesOfModule.Select(" ParentID=" + parentID, "PrivilegeName ASC");
                }

                for (int i = 0; i < count; i++)
                {
                    row = rows[i];
                    node = new TreeNode();
                    //设置内容
                    node.Value = row["PrivilegeID"].ToString();
                    node.Text = row["PrivilegeName"].ToString();

                    //是否选中
                    if(privilegeIDs != null && privilegeIDs.Contains(node.Value))
                    {
                        node.Checked = true;
                    }
                    // Sets the default bullet icon; page and button privileges replace it just
                    // below.
                    node.ImageUrl = "../Images/Controls/AspTreeView/li.gif";
                    if (row["PrivilegeType"].ToString() == Privilege.PrivilegeType.PrivilegePage.ToString("d") || row["PrivilegeType"].ToString() == Privilege.PrivilegeType.PrivilegeButton.ToString("d"))
                    {
                        // A parent with page or button children is rendered collapsed, so the tree
                        // first shows only the node levels.
                        parentNode.Collapse();

                        if (row["PrivilegeType"].ToString() == Privilege.PrivilegeType.PrivilegePage.ToString("d"))
                        {
                            node.ImageUrl = "../Images/Controls/AspTreeView/icon-page.gif";
                        }
                        if (row["PrivilegeType"].ToString() == Privilege.PrivilegeType.PrivilegeButton.ToString("d"))
                        {
                            node.ImageUrl = "../Images/Controls/AspTreeView/icon-btn.gif";
                        }
                    }

                    // Each child is attached before its own children are loaded, so a whole branch
                    // is built depth first before the next sibling is processed.
                    parentNode.ChildNodes.Add(node);
                    //遍历子节点
                    AddChildNotes(int.Parse(node.Value), node);
                }
            }
        }

        /// <summary>
        /// 加载根节点
        /// </summary>
        private void LoadRootNotes()
        {
            // ParentID 0 marks top-level privileges. Each becomes a root node, and AddChildNotes
            // fills its subtree.
            DataRow[] rows = UserAllPrivilegesOfModule.Select(" ParentID=0");
            int count = rows.Length;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    DataRow row = rows[i];

                    TreeNode node = new TreeNode();
                    node.Value = row["PrivilegeID"].ToString();
                    node.Text = row["PrivilegeName"].ToString();
                    node.ImageUrl = "../Images/Controls/AspTreeView/li.gif";
                    if (privilegeIDs != null && privilegeIDs.Contains(node.Value))
                    {
                        node.Checked = true;
                    }

                    TreeView1.Nodes.Add(node);
                    //遍历子节点
                    AddChildNotes(int.Parse(node.Value), node);
                }
            }
        }

        /// <summary>
        /// 加载模块
        /// </summary>
        private void LoadModules()
        {
            //获取模块列表
            DataTable dt = Module.GetModuleDataList();
            int count = dt.Rows.Count;
            if (count > 0)
            {
                this.rpModules.DataSource = dt;
                this.rpModules.DataBind();
            }
            else
            {
                this.lblNote_Module.Text = "没有模块！";
            }
        }
        #endregion

        /// <summary>
        /// 赋予权限
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            List<string> selectedPrivilegeIDs = new List<string>();
            // CheckedNodes gathers ticked nodes from every level of the tree, so the list holds
            // each ticked privilege ID, parents included.
            foreach (TreeNode node in TreeView1.CheckedNodes)
            {
                selectedPrivilegeIDs.Add(node.Value.ToString());
            }
            try
            {
                bool result = false;
                bool result2 = false;
                bool result3 = true;
                string dataPrivs = this.ckbDataPriv.Checked ? "1" : "0";
                string dataExPrivs = this.ckbDataExportPriv.Checked? "1" : "0";
                // Both flags are written as "1" or "0", the same text Page_Load tests for when it
                // ticks the boxes.
                result = Role.UpdateDataPrivs(roleID, dataPrivs);
                result2 = Role.UpdateDataExportPrivs(roleID, dataExPrivs);
                // With no checked nodes, GranPrivileges removes the role's privileges in the module.
                result3 = Role.GranPrivileges(roleID, this.ModuleID, selectedPrivilegeIDs);

                // The save counts as successful only when all three updates return true. A false
                // result or any exception shows the failure alert instead.
                if (result && result2 && result3)
                {
                    JsHelper.Alert(this.Page, "保存成功！");
                }
                else
                {
                    JsHelper.Alert_Back("保存失败！");
                }
            }
            catch
            {
                JsHelper.Alert_Back("保存失败！");
            }
        }

        /// <summary>
        /// Builds the link for one module entry. The href is a relative query string, so it reloads
        /// this page with the chosen module and the same RoleID; the currently selected module is
        /// rendered bold and italic.
        /// </summary>
        public string FormatModuleName(int moduleID, string moduleName)
        {
            if (this.ModuleID == moduleID)
            {
                return "<em><b><a href='?ModuleID=" + moduleID.ToString() + "&RoleID=" + this.roleID + "'>" + moduleName + "</a></b></em>";
            }
            else
            {
                return "<a href='?ModuleID=" + moduleID.ToString() + "&RoleID=" + this.roleID + "'>" + moduleName + "</a>";
            }
        }
    }
}
