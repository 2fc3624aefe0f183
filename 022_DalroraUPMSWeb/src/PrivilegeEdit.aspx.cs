/*
 * Adds or edits a node-type privilege of one module. Page_Load reads ModuleID and PrivilegeID from
 * the query string on every request, and a positive PrivilegeID switches the page to edit mode. On
 * the first request, InitPage fills the parent drop-down with the module's available nodes as an
 * indented tree. In edit mode it also loads the stored record into the form and keeps its page URL
 * and button ID in view state. btnSubmit_Click then calls UpdatePrivilege or AddPrivilege with the
 * form values and either returns to the list or stays to add another.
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
    public class PrivilegeEdit : BasePage
    {
        /// <summary>
        /// Stays 0 when ModuleID is missing or invalid, because int.Parse throws before the
        /// assignment.
        /// </summary>
        private int moduleID;
        private int privilegeID;
        /// <summary>
        /// 0 means add and 1 means edit. It is not kept in view state, so Page_Load works it out
        /// again from the query string before any click handler runs.
        /// </summary>
        private int flag = 0;

        protected HtmlForm form1;
        protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
        protected Label lblOperation;
        protected Label lblSysModule;
        protected Label lblActType;
        protected DropDownList ddlPrivilegeList;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtPrivilegeName;
        protected RequiredFieldValidator rfvPrivilegeNamee;
        protected TextBox txtPrivilegeDesc;
        protected HtmlTableRow trSetDefaultPage;
        protected TextBox txtDefaultPageURL;
        protected DropDownList ddlTarget;
        protected HtmlTableRow tr1;
        protected TextBox txtIcon;
        protected HtmlTableRow tr2;
        protected TextBox txtGroupNum;
        protected HtmlTableRow tr3;
        protected DropDownList ddlState;
        protected HtmlTableRow tr4;
        protected DropDownList ddlPrivType;
        protected HtmlTableRow trOprOption;
        protected RadioButtonList rbnOprOption;
        protected Button btnSubmit;
        protected Label lblResult;
        protected Button btnCancel;
        protected ValidationSummary ValidationSummary1;

        /// <summary>
        /// 页面载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A missing or invalid ModuleID, or a failure looking up the module's name,
                // disables submit and shows a prompt in place of the module name.
                this.moduleID = int.Parse(Request.QueryString["ModuleID"]);
                this.lblSysModule.Text = Module.GetModuleNameByID(this.moduleID);
            }
            catch
            {
                this.lblSysModule.Text = "<font color='red'>请选择一个系统模块！</font>";
                btnSubmit.Enabled = false;
            }
            try
            {
                this.privilegeID = int.Parse(Request.QueryString["PrivilegeID"]);
            }
            catch
            {
                this.privilegeID = -1;
            }
            // Only a positive ID means edit; 0, negative and unparseable values all add a new
            // privilege.
            if (this.privilegeID > 0)
            {
                flag = 1;
            }
            //编辑
            if (flag == 1)
            {
                // The breadcrumb suffix is appended only on the first request.
                if (!Page.IsPostBack) CurrLocation1.InnerText += "/编辑权限";
                lblOperation.Text = "编辑权限";
                // The option row is hidden in edit mode, because its choice is read only after an
                // add.
                trOprOption.Visible = false;
            }
            else
            {
                if (!Page.IsPostBack) CurrLocation1.InnerText += "/添加权限";
            }
            if (!Page.IsPostBack)
            {
                InitPage();
            }
        }

        #region 初始化页面

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            // The tree items are appended first and the root entry with value 0 is then inserted
            // at index 0. It therefore stays first, so top-level privileges can be saved with no
            // parent.
            LoadPrivilegeTree(0);
            this.ddlPrivilegeList.Items.Insert(0, new ListItem("根权限", "0"));

            lblActType.Text = "<span style='font-size:16px;font-family:微软雅黑;font-weight:bold;'>添加</span>  新权限";

            this.btnSubmit.Text = " 提交 ";
            if (flag > 0)//编辑
            {
                DataRow row = Privilege.GetPrivilegeRow(this.privilegeID);
                // Response.End stops the page, so the field reads below never run on a null row.
                if (row == null)
                {
                    JsHelper.Alert_Back("该记录不存在或已经删除！");
                    Response.End();
                }
                //绑定上级权限
                try
                {
                    this.ddlPrivilegeList.ClearSelection();
                    // FindByValue returns null when the stored parent is not in the list, for
                    // example a disabled parent; that parent is then added so it stays selected.
                    ListItem parentItem = this.ddlPrivilegeList.Items.FindByValue(row["ParentID"].ToString());
                    if (parentItem == null)
                    {
                        DataRow parentRow = Privilege.GetPrivilegeRow(int.Parse(row["ParentID"].ToString()));
                        parentItem = new ListItem(parentRow != null ? parentRow["PrivilegeName"].ToString() : row["ParentID"].ToString(), row["ParentID"].ToString());
                        this.ddlPrivilegeList.Items.Add(parentItem);
                    }
                    parentItem.Selected = true;
                }
                catch { }
                // btnSubmit_Click stores names and descriptions HTML-encoded, so they are decoded
                // here to avoid encoding them twice on the next save.
                this.txtPrivilegeName.Text = Server.HtmlDecode(row["PrivilegeName"].ToString());
                this.txtPrivilegeDesc.Text = Server.HtmlDecode(row["PrivilegeDesc"].ToString());
                this.txtDefaultPageURL.Text = row["DefaultPageURL"].ToString();
                this.txtIcon.Text= row["Icon"].ToString();
                this.txtGroupNum.Text= row["GroupNum"].ToString();

                try
                {
                    this.ddlState.ClearSelection();
                    // FindByValue returns null for a stored value that is not in the list. The
                    // resulting exception is swallowed and the list keeps no explicit selection;
                    // the type and target lists below follow the same pattern.
                    this.ddlState.Items.FindByValue(row["StateFlag"].ToString()).Selected = true;
                }
                catch { }
                try
                {
                    this.ddlPrivType.ClearSelection();
                    this.ddlPrivType.Items.FindByValue(row["IsDevPriv"].ToString()).Selected = true;
                }
                catch { }
                
                try
                {
                    this.ddlTarget.ClearSelection();
                    this.ddlTarget.Items.FindByValue(row["Target"].ToString()).Selected = true;
                }
                catch { }
                
                //隐藏域
                ViewState["PageURL"] = row["PageURL"].ToString();
                // PageURL and BtnID have no input on this form. They are kept in view state so
                // btnSubmit_Click can pass the stored values back unchanged to UpdatePrivilege.
                ViewState["BtnID"] = row["BtnID"].ToString();
                ViewState["DefaultPageURL"] = row["DefaultPageURL"].ToString();
                ViewState["StateFlag"] = row["StateFlag"];
                ViewState["Icon"] = row["Icon"];
                ViewState["GroupNum"] = row["GroupNum"];
                ViewState["IsDevPriv"] = row["IsDevPriv"];
                lblActType.Text = "<span style='font-size:16px;font-family:微软雅黑;font-weight:bold;'>修改</span>  权限";

                this.btnSubmit.Text = " 保存 ";
            }
        }

        #endregion

        #region 加载权限树
        /// <summary>
        /// 加载上级权限
        /// </summary>
        private void LoadPrivilegeTree(int parentID)
        {
            // The filter lists only available node-type privileges of this module under parentID,
            // so page and button privileges and disabled nodes never appear as parent choices.
            DataTable dt = Privilege.GetPrivilegeDataList("WHERE ModuleID=" + moduleID.ToString() + " AND ParentID=" + parentID + " AND PrivilegeType=" + Privilege.PrivilegeType.PrivilegeNode.ToString("d") + " AND StateFlag=" + Privilege.StateFlag.Available.ToString("d"));
            int count = dt.Rows.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    DataRow row = dt.Rows[i];
                    ListItem item = new ListItem();
                    // The indent follows the stored PrivilegeDepth column, not the recursion
                    // level.
                    item.Text = FormatDropDownItemText(row["PrivilegeName"].ToString(), (int)(row["PrivilegeDepth"]));
                    item.Value = row["PrivilegeID"].ToString();
                    this.ddlPrivilegeList.Items.Add(item);
                    // Each item's children are added right after it, depth first, so the flat list
                    // reads like the tree: a parent, its subtree, then the next sibling.
                    LoadPrivilegeTree(int.Parse(row["PrivilegeID"].ToString()));
                }
            }
        }
        #endregion

        #region 格式化ListItem文本
        /// <summary>
        /// 格式化ListItem文本
        /// </summary>
        /// <param name="itemText">要格式化的文本</param>
        /// <param name="depth">深度</param>
        /// <returns></returns>
        private string FormatDropDownItemText(string itemText, int depth)
        {
            string space = string.Empty;
            // Prefixes two full-width spaces per depth level, plus two more. For example, depth 0
            // gives two spaces and depth 2 gives six spaces before the name.
            for (int i = 0; i < depth; i++)
            {
                space += "　　";
            }
            itemText = space + "　　" + itemText;
            return itemText;
        }
        #endregion

        #region 提交
        /// <summary>
        /// 添加或修改
        /// </summary>
        public void btnSubmit_Click(System.Object sender, System.EventArgs e)
        {
            // Name and description are HTML-encoded before storage, and InitPage decodes them
            // again when editing.
            string privilegeName = Server.HtmlEncode(this.txtPrivilegeName.Text.Trim());
            string privilegeDesc = Server.HtmlEncode(this.txtPrivilegeDesc.Text.Trim());
            // A value of 0 here is the root entry, meaning the privilege has no parent.
            int parentID = int.Parse(this.ddlPrivilegeList.SelectedValue);
            string pageURL = string.Empty;
            string btnID = string.Empty;
            string defaultPageUrl = this.txtDefaultPageURL.Text.Trim();
            string target = this.ddlTarget.SelectedValue;
            int stateFlag = int.Parse(ddlState.SelectedValue);
            string icon = this.txtIcon.Text.Trim();
            string groupNum = this.txtGroupNum.Text.Trim();
            string isDevPriv = ddlPrivType.SelectedValue;
            try
            {
                // A group number that does not parse as an int is replaced by "1"; for example,
                // "abc" or an empty box both save "1".
                int.Parse(groupNum);
            }
            catch {
                groupNum = "1";
            }
            try
            {
                // flag was worked out from the query string in Page_Load, so the URL of the
                // request decides whether this is an add or an update.
                if (flag > 0)
                {
                    //修改
                    pageURL = ViewState["PageURL"].ToString();
                    btnID = ViewState["BtnID"].ToString();
                    string error = string.Empty;
                    // The privilege type passed is always PrivilegeNode, for both update and add.
                    if (!Privilege.UpdatePrivilege(moduleID, privilegeID, parentID, privilegeName, privilegeDesc, pageURL, btnID, Privilege.PrivilegeType.PrivilegeNode, defaultPageUrl, target, stateFlag, icon, groupNum, isDevPriv, ref error))
                    {
                        // On a false result, the error text filled in by the call is shown on the
                        // page and the cancel button is hidden; no redirect happens.
                        lblResult.Text = "<font color='red'>操作失败！" + error + "</font>";
                        btnCancel.Visible = false;
                        return;
                    }
                    JsHelper.Alert_Redirect("保存成功！", "PrivilegeEditList.aspx?ModuleID=" + moduleID.ToString());
                }
                else
                {
                    //添加
                    string error = string.Empty;
                    // In add mode, pageURL and btnID are still the empty strings they were set to
                    // above.
                    if (!Privilege.AddPrivilege(moduleID, parentID, privilegeName, privilegeDesc, pageURL, btnID, Privilege.PrivilegeType.PrivilegeNode, defaultPageUrl, target, stateFlag, icon, groupNum, isDevPriv, ref error))
                    {
                        lblResult.Text = "<font color='red'>操作失败！" + error + "</font>";
                        btnCancel.Visible = false;
                        return;
                    }

                    // Index 0 returns to the list. Any other choice stays on the page and clears
                    // the text fields, so another node can be added with the remaining settings
                    // unchanged.
                    if (this.rbnOprOption.SelectedIndex == 0)
                    {
                        JsHelper.Alert_Redirect("添加成功！", "PrivilegeEditList.aspx?ModuleID=" + moduleID.ToString());
                    }
                    else
                    {
                        lblResult.Text = "添加节点权限[" + privilegeName + "]成功！";
                        ResetControls();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception's message is shown only for a failed update; a failed add shows a
                // generic alert.
                if (flag > 0)
                {
                    JsHelper.Alert_Back("更新失败！" + ex.Message);
                }
                else
                {
                    JsHelper.Alert_Back("添加失败！");
                }
            }
        }
        #endregion

        /// <summary>
        /// 取消
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the list for the same module. If ModuleID was invalid, the link carries
            // 0.
            Response.Redirect("PrivilegeEditList.aspx?ModuleID=" + moduleID.ToString(), true);
        }

        #region 重置控件
        /// <summary>
        /// 重置控件
        /// </summary>
        private void ResetControls()
        {
            // Only name, description and default URL are cleared. Parent, target, state, type,
            // icon and group number keep their values for the next add.
            this.txtPrivilegeName.Text = string.Empty;
            this.txtPrivilegeDesc.Text = string.Empty;
            this.txtDefaultPageURL.Text = string.Empty;
        } 
        #endregion
    }
}
