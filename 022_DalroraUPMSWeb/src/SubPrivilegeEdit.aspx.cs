/*
 * Adds or edits one privilege under a parent in a module, as either a Menu with a page URL or a
 * Button with a button ID and owning page. Page_Load requires ModuleID and ParentID, and a
 * positive PrivilegeID switches the page to edit mode. InitPage fills the form on the first
 * request, and rbnPrivilegeType_SelectedIndexChanged rebuilds the parent dropdown for the chosen
 * type. btnSubmit_Click HTML-encodes the name and description, calls AddPrivilege or
 * UpdatePrivilege, rebuilds the dropdown and can reload the left tree frame.
 */
namespace Dalrora.UPMS.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Dalrora.UPMS.Components.Utils;

	/// <summary>
	///		SubPrivilegeEdit 的摘要说明。
	/// </summary>
	public class SubPrivilegeEdit : Dalrora.UPMS.WebComponents.BasePage
	{
		/// <summary>
		/// Parsed from the query string on every request, including postbacks.
		/// </summary>
		int			moduleID;
		int			parentID;
		int			privilegeID;

		/// <summary>
		/// Defaults to 0 (add) and is set only when PrivilegeID is positive.
		/// </summary>
		int			flag;			// 操作标志(1:编辑;0:添加)

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblActType;
		protected System.Web.UI.WebControls.RadioButtonList rbnPrivilegeType;
		protected System.Web.UI.WebControls.Label lblParentPrivDesc;
		protected System.Web.UI.WebControls.DropDownList ddlPrivilegeList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtPrivilegeName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPrivilegeNamee;
		protected System.Web.UI.WebControls.TextBox txtPrivilegeDesc;
		protected System.Web.UI.HtmlControls.HtmlTableRow trPageURL;
		protected System.Web.UI.WebControls.TextBox txtPageURL;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr3;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr4;
		protected System.Web.UI.WebControls.DropDownList ddlPrivType;
		protected System.Web.UI.HtmlControls.HtmlTableRow trBtnID;
		protected System.Web.UI.WebControls.TextBox txtBtnID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.CheckBox chkRefreshTree;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Label lblResult;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			// 获得参数
			try
			{
				moduleID = int.Parse(Request.QueryString["ModuleID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[ModuleID]传递错误！</font>");
				// Response.End stops the request, so a bad ModuleID or ParentID never reaches
				// InitPage or the submit handler.
				Response.End();
			}

			try
			{
				parentID = int.Parse(Request.QueryString["ParentID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[ParentID]传递错误！</font>");
				Response.End();
			}

			// 格式化相应参数
			try
			{
				privilegeID = int.Parse(Request.QueryString["PrivilegeID"]);
			}
			catch
			{
				// PrivilegeID is optional; missing or invalid means add mode.
				privilegeID = -1;
			}

			// 自动判断操作标志
			if(privilegeID > 0)
			{
				flag = 1;
			}

			// Controls keep their values across postbacks, so InitPage runs once.
			if(!Page.IsPostBack)
			{
				InitPage();
			}
		}

		#region 初始化页面
		/// <summary>
		/// 根据操作标志的不同初始化页面。
		/// </summary>
		private void InitPage()
		{
			// Only the parent itself goes into the dropdown here, so a new item defaults to
			// sitting directly under ParentID; the edit branch refills it with the pages for a
			// button. GetPrivilegeRow returning null for an unknown ParentID would throw on the
			// indexer.
			DataRow drPrivileges = Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(parentID);
			ListItem li = new ListItem();
			li.Text		= drPrivileges["PrivilegeName"].ToString();
			li.Value	= drPrivileges["PrivilegeID"].ToString();
			ddlPrivilegeList.Items.Insert(0,li);

			// 判断当前是修改还是添加
			lblActType.Text		= "<span style='font-size:16px;font-family:微软雅黑;font-weight:bold;'>添加</span>  新权限";
			btnSubmit.Text		= " 提交 ";
			btnCancel.Visible	= false;
			trPageURL.Visible	= false;
			trBtnID.Visible		= false;

			if(flag > 0)
			{	

				DataRow drPrivilege	= Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(privilegeID);
				if(drPrivilege == null)
				{
					JsHelper.Alert_Back("该记录不存在或已经删除！");
					Response.End();
				}

				// 显示记录的原始数据
				try
				{
					// Each FindByValue returns null when the stored value has no matching item.
					// The empty catch then leaves that control with no selection instead of
					// failing the page; a parent missing from its list is added below.
					rbnPrivilegeType.ClearSelection();
					rbnPrivilegeType.Items.FindByValue(drPrivilege["PrivilegeType"].ToString()).Selected = true;
					// Called directly to rebuild ddlPrivilegeList for the stored type; it has to
					// run before the parent lookup below, because it clears and refills the list.
					rbnPrivilegeType_SelectedIndexChanged(null, null);
				}
				catch {}

				try
				{
					ddlPrivilegeList.ClearSelection();
					ListItem parentItem = ddlPrivilegeList.Items.FindByValue(drPrivilege["ParentID"].ToString());
					if(parentItem == null)
					{
						// For a parent that no longer exists, the raw ParentID is used as the item
						// text so the value can still be saved.
						DataRow parentRow = Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(int.Parse(drPrivilege["ParentID"].ToString()));
						parentItem = new ListItem(parentRow != null ? parentRow["PrivilegeName"].ToString() : drPrivilege["ParentID"].ToString(), drPrivilege["ParentID"].ToString());
						ddlPrivilegeList.Items.Add(parentItem);
					}
					parentItem.Selected = true;
				}
				catch {}

				// Names and descriptions are stored HTML-encoded by btnSubmit_Click, so they are
				// decoded for editing to avoid encoding twice on save.
				txtPrivilegeName.Text	= Server.HtmlDecode(drPrivilege["PrivilegeName"].ToString());
				txtPrivilegeDesc.Text	= Server.HtmlDecode(drPrivilege["PrivilegeDesc"].ToString());
				// PageURL and BtnID are saved without encoding, so they are shown as stored.
				txtPageURL.Text			= drPrivilege["PageURL"].ToString();
				txtBtnID.Text			= drPrivilege["BtnID"].ToString();

				try
				{
					ddlState.ClearSelection();
					ddlState.Items.FindByValue(drPrivilege["StateFlag"].ToString()).Selected = true;
				}
				catch {}

				try
				{
					ddlPrivType.ClearSelection();
					ddlPrivType.Items.FindByValue(drPrivilege["IsDevPriv"].ToString()).Selected = true;
				}
				catch {}

				// These two columns have no controls, so ViewState carries them to the postback.
				// DefaultPageURL and GroupNum are sent back unchanged on update.
				ViewState["DefaultPageURL"]	= drPrivilege["DefaultPageURL"].ToString();
				ViewState["GroupNum"]			= drPrivilege["GroupNum"];

				lblActType.Text		= "<span style='font-size:16px;font-family:微软雅黑;font-weight:bold;'>修改</span>  权限";
				btnSubmit.Text		= " 保存 ";
				btnCancel.Visible	= true;
			}

			// Index 0 (Menu) shows the page URL row and index 1 (Button) shows the button ID row;
			// with no selection (-1), both stay hidden.
			if(rbnPrivilegeType.SelectedIndex == 0)
			{
				trPageURL.Visible	= true;
			}
			if(rbnPrivilegeType.SelectedIndex == 1)
			{
				trBtnID.Visible	= true;
			}
		}

		/// <summary>
		/// Lists Menu and Button rows in Normal state under parentID in pre-order, each level
		/// indented one step deeper; ReloadPrivilegeTree is its only caller.
		/// </summary>
		private void LoadPrivilegeTree(int parentID , int spaceCnt)
		{
			DataTable dt = Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()+" AND ParentID="+parentID+" AND (PrivilegeType="+(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Menu+" OR PrivilegeType="+(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Button+")"+"  AND StateFlag="+(int)Dalrora.UPMS.Components.Privilege.StateFlag.Normal);
			int itemCount = dt.Rows.Count;
			if(itemCount > 0)
			{
				for(int i = 0; i < itemCount; i++)
				{
					DataRow dr = dt.Rows[i];
					ListItem li = new ListItem();
					li.Text		= FormatDropDownItemText(dr["PrivilegeName"].ToString() , spaceCnt);
					li.Value	= dr["PrivilegeID"].ToString();
					ddlPrivilegeList.Items.Add(li);

					int iSpace = spaceCnt + 1;
					LoadPrivilegeTree(int.Parse(dr["PrivilegeID"].ToString()) , iSpace);
				}
			}
		}

		/// <summary>
		/// Depth 0 gives one pair of full-width spaces and each level adds one more pair, so depth
		/// 2 gives three pairs before the text.
		/// </summary>
		private string FormatDropDownItemText(string itemText, int depth)
		{
			string spaceString = String.Empty;
			for(int i=0;i<depth;i++)
			{
				spaceString += "　　";
			}
			itemText = spaceString + "　　" + itemText;

			return itemText;
		}

		#endregion

		#region 提交
		/// <summary>
		/// 添加或修改信息
		/// </summary>
		public void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Encoded before storing, matched by the Server.HtmlDecode calls in InitPage.
			string privilegeName		= this.Server.HtmlEncode(txtPrivilegeName.Text.Trim());
			string privilegeDesc		= this.Server.HtmlEncode(txtPrivilegeDesc.Text.Trim());
			// This local parentID is the dropdown choice, which for a Button is its owning page;
			// the field parentID still holds the query-string value.
			int parentID				= int.Parse(ddlPrivilegeList.SelectedValue);
			Dalrora.UPMS.Components.Privilege.PrivilegeType privilegeType	= Dalrora.UPMS.Components.Privilege.PrivilegeType.Menu;
			string	pageURL				= String.Empty;
			string baseURL				= String.Empty;
			string btnID				= String.Empty;
			// Only the field for the selected type is sent and the other stays empty; with no
			// selection the type stays Menu with an empty URL.
			if(rbnPrivilegeType.SelectedIndex == 0)
			{
				privilegeType	= Dalrora.UPMS.Components.Privilege.PrivilegeType.Menu;
				pageURL			= txtPageURL.Text.Trim();
			}
			if(rbnPrivilegeType.SelectedIndex == 1)
			{
				privilegeType	= Dalrora.UPMS.Components.Privilege.PrivilegeType.Button;
				btnID			= txtBtnID.Text.Trim();
			}
			string defaultPageURL		= String.Empty;
			int	stateFlag				= int.Parse(ddlState.SelectedValue);
			string groupNum = "";
			// sortNum fills UpdatePrivilege's group number and groupNum its icon: new items are
			// saved with group number "1", updated items send their stored one back (see below).
			string sortNum = "1";
			string	devPriv			= ddlPrivType.SelectedValue;
			try
			{
				if(flag > 0)	// 修改
				{
					// These ViewState values are set only by InitPage in edit mode; if one is
					// missing, ToString throws and the catch below shows the failure alert.
					defaultPageURL		= ViewState["DefaultPageURL"].ToString();
					sortNum				= ViewState["GroupNum"].ToString();

					string resultInfo = String.Empty;
					if(!Dalrora.UPMS.Components.Privilege.UpdatePrivilege(moduleID, privilegeID, parentID, privilegeName, privilegeDesc, pageURL, btnID, privilegeType, defaultPageURL, baseURL, stateFlag, groupNum, sortNum, devPriv, ref resultInfo))
					{
						// resultInfo is filled by the component through the ref parameter and
						// appended to the failure message.
						lblResult.Text	= "<font color='color'>操作失败！" + resultInfo;
						btnCancel.Visible = false;
						return;
					}
				}
				else
				{
					string resultInfo = String.Empty;
					if(!Dalrora.UPMS.Components.Privilege.AddPrivilege(moduleID, parentID, privilegeName, privilegeDesc, pageURL, btnID, privilegeType, defaultPageURL, baseURL, stateFlag, groupNum, sortNum, devPriv, ref resultInfo))
					{
						lblResult.Text	= "<font color='color'>操作失败！" + resultInfo;
						btnCancel.Visible = false;
						return;
					}

					// 操作完后重置相关控件的内容
					ResetControls();
				}
				lblResult.Text			= "<br /><font color='green'>操作成功！[权限名称：" + privilegeName + "]</font>";
				// Rebuilds the dropdown and selects the parent the item was just saved under.
				ReloadPrivilegeTree(parentID.ToString());
				btnCancel.Visible = false;

				if(chkRefreshTree.Checked)
				{
					// The key check keeps the refresh script from being registered twice in one
					// response.
					if(!Page.ClientScript.IsStartupScriptRegistered(GetType(), "SCRIPT_RefreshSubPrivilegeTree"))
					{
						// The script points the parent window's leftFrame at SubTree.aspx for the
						// query-string parent; the encoded timestamp makes each URL different.
						Page.ClientScript.RegisterStartupScript(GetType(), "SCRIPT_RefreshSubPrivilegeTree", "window.parent.leftFrame.location='SubTree.aspx?ModuleID=" + moduleID.ToString() + "&ParentID=" + this.parentID.ToString() + "&Random=" + Server.UrlEncode(DateTime.Now.ToString()) + "'", true);
					}			
				}
			}
			catch
			{
				if(flag > 0)
				{
					JsHelper.Alert_Back("更新失败！");
				}
				else
				{
					JsHelper.Alert_Back("添加失败！");
				}
			}
		}
		#endregion

		#region 取消操作
		/// <summary>
		/// 取消操作
		/// </summary>
		protected void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Reloading without PrivilegeID puts the page back into add mode under the same
			// parent; true ends the current response.
			Response.Redirect(Request.CurrentExecutionFilePath + "?ModuleID=" + moduleID.ToString() + "&ParentID=" + parentID.ToString() , true);
		}
		#endregion

		#region 重新绑定父权限列表
		/// <summary>
		/// Uses the query-string parentID as the root and puts that parent first at index 0,
		/// followed by its indented descendants; if nodeID matches no item, nothing is selected.
		/// </summary>
		private void ReloadPrivilegeTree(string nodeID)
		{
			this.ddlPrivilegeList.Items.Clear();
			int iSpaceCnt =0;
			LoadPrivilegeTree(parentID , iSpaceCnt);

			DataRow drPrivileges = Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(parentID);
			ListItem li = new ListItem();
			li.Text		= drPrivileges["PrivilegeName"].ToString();
			li.Value	= drPrivileges["PrivilegeID"].ToString();
			ddlPrivilegeList.Items.Insert(0,li);

			try
			{
				ddlPrivilegeList.ClearSelection();
				ddlPrivilegeList.Items.FindByValue(nodeID).Selected = true;
			}
			catch{}
		}
		#endregion

		#region 重置相关控件的内容
		/// <summary>
		/// Clears only the text boxes; the type, parent, state and dev-privilege selections are
		/// kept for the next entry.
		/// </summary>
		private void ResetControls()
		{
			this.txtPrivilegeName.Text	= String.Empty;
			this.txtPrivilegeDesc.Text	= String.Empty;
			this.txtPageURL.Text		= String.Empty;
			this.txtBtnID.Text			= String.Empty;
		}
		#endregion

		/// <summary>
		/// Menu (index 0) may only sit directly under the query-string parent, so the list holds
		/// just that parent. Button (index 1) lists the Menu pages below it; with no selection the
		/// list is left unchanged.
		/// </summary>
		protected void rbnPrivilegeType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.rbnPrivilegeType.SelectedIndex == 0)
			{
				trPageURL.Visible		= true;
				trBtnID.Visible			= false;
				lblParentPrivDesc.Text	= "父 权 限";
				this.ddlPrivilegeList.Items.Clear();
				DataRow drPrivileges = Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(parentID);
				ListItem li = new ListItem();
				li.Text		= drPrivileges["PrivilegeName"].ToString();
				li.Value	= drPrivileges["PrivilegeID"].ToString();
				ddlPrivilegeList.Items.Insert(0,li);
			}
			if(this.rbnPrivilegeType.SelectedIndex == 1)
			{
				trPageURL.Visible		= false;
				trBtnID.Visible			= true;
				lblParentPrivDesc.Text	= "所属页面";
				int		iSpaceCnt = 0;
				this.ddlPrivilegeList.Items.Clear();
				LoadPrivilegePages(parentID , iSpaceCnt);
			}
		}

		/// <summary>
		/// Recursively lists Menu rows in Normal state under parentID in pre-order, without
		/// indentation, as the pages a button can belong to.
		/// </summary>
		private void LoadPrivilegePages(int parentID , int spaceCnt)
		{
			DataTable dt = Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()+" AND ParentID="+parentID+" AND (PrivilegeType="+(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Menu+")"+"  AND StateFlag="+(int)Dalrora.UPMS.Components.Privilege.StateFlag.Normal);
			int itemCount = dt.Rows.Count;
			if(itemCount > 0)
			{
				for(int i = 0; i < itemCount; i++)
				{
					DataRow dr = dt.Rows[i];
					ListItem li = new ListItem();
					li.Text		= dr["PrivilegeName"].ToString();
					li.Value	= dr["PrivilegeID"].ToString();
					ddlPrivilegeList.Items.Add(li);

					int iSpace = spaceCnt + 1;
					LoadPrivilegePages(int.Parse(dr["PrivilegeID"].ToString()) , iSpace);
				}
			}
		}
	}
}
