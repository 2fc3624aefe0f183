/*
 * Moves one privilege into another module, under a chosen node privilege there. Page_Load reads
 * PrivilegeID and, on first load, shows its type, module and path and lists every other module.
 * Picking a module rebuilds the target list as an indented tree of that module's usable node
 * privileges, topped by a root entry with value 0. Submit refuses button privileges and pages
 * aimed at the root, then calls MovePrivilegeBetweenModules and closes the window on success.
 * ViewState carries the privilege type, current module and target module across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Action;
using Dalrora.UPMS.Components.Utils;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web.Privilege1
{
	public class PrivilegeMove : BasePage
{
		/// <summary>
		/// Set only in ddlModuleList_OnSelectedIndexChanged for LoadPrivilegeTree; submit reads the
		/// target module from ViewState instead.
		/// </summary>
		private int privilegeID;
		private int moduleID;

		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.WebControls.Literal Literal1;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
		protected System.Web.UI.WebControls.Label lblActType;
		protected System.Web.UI.WebControls.Label lblPrivilegeInfo;
		protected System.Web.UI.WebControls.Label lblPrivilegeType;
		protected System.Web.UI.WebControls.Label lblCurrModule;
		protected System.Web.UI.WebControls.DropDownList ddlModuleList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.DropDownList ddlPrivilegeList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Label lblResult;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				this.privilegeID=int.Parse(Request.QueryString["PrivilegeID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[PrivilegeID]传递错误！</font>");
				Response.End();
			}
			if(!Page.IsPostBack)
			{
				LoadPrivilegeInfo(privilegeID);
				LoadModules();
			}
		}

		private void LoadPrivilegeInfo(int privilegeID)
		{
			DataRow dr=Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(privilegeID);
			int privilegeType=Convert.ToInt32(dr["PrivilegeType"]);
			// Kept so btnSubmit_Click can check the type on a later postback without reloading the
			// row.
			ViewState["PrivilegeType"]=privilegeType;
			if(privilegeType==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node)
			{
				lblPrivilegeType.Text="节点权限";
			}
			else if(privilegeType==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Page)
			{
				lblPrivilegeType.Text="页面权限";
			}
			else if(privilegeType==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Button)
			{
				lblPrivilegeType.Text="按钮权限";
			}
			else
				lblPrivilegeType.Text="未知";
			lblCurrModule.Text=Module.GetModuleNameByID(Convert.ToInt32(dr["ModuleID"]));
			// Saved as a string; LoadModules reads it to leave out the current module, so
			// LoadPrivilegeInfo must run before it.
			ViewState["CurrModuleID"]=dr["ModuleID"].ToString();
			lblPrivilegeInfo.Text=Dalrora.UPMS.Components.Privilege.GetPrivilegePath(privilegeID,"/");
		}

		// 加载权限树状结构
		private void LoadPrivilegeTree(int parentID)
		{
			// Depth-first: each node is added to the list and followed at once by its children, so
			// list order follows the tree.
			DataTable dtNodeInfo=Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()
				+" AND ParentID="+parentID
				+" AND PrivilegeType="+((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node).ToString("d")
				+" AND StateFlag="+((int)Dalrora.UPMS.Components.Privilege.StateFlag.Useful).ToString("d"));

			int count=dtNodeInfo.Rows.Count;

			if(count>0)
			{
				for(int rowsIndex=0;rowsIndex<count;rowsIndex++)
				{
					DataRow dr=dtNodeInfo.Rows[rowsIndex];

					ListItem li=new ListItem();
					li.Text=FormatDropDownItemText(dr["PrivilegeName"].ToString(),(int)dr["PrivilegeDepth"]);
					li.Value=dr["PrivilegeID"].ToString();
					ddlPrivilegeList.Items.Add(li);
					LoadPrivilegeTree(int.Parse(dr["PrivilegeID"].ToString()));
				}
			}
		}

		/// <summary>
		/// Prefixes depth+1 units of two full-width spaces: depth 0 gives one unit and depth 2
		/// gives three, so deeper nodes sit further right.
		/// </summary>
		private string FormatDropDownItemText(string itemText,int depth)
		{
			string strStuff=string.Empty;
			for(int loopIndex=0;loopIndex<depth;loopIndex++)
			{
				strStuff+="　　";
			}
			itemText=strStuff+"　　"+itemText;
			return itemText;
		}

		private void LoadModules()
		{
			DataTable dtModuleInfo=Module.GetModuleDataList("WHERE ModuleID<>"+ViewState["CurrModuleID"].ToString());

			for(int rowIndex=0;rowIndex<dtModuleInfo.Rows.Count;rowIndex++)
			{
				string moduleID=dtModuleInfo.Rows[rowIndex]["ModuleID"].ToString();
				string moduleName=dtModuleInfo.Rows[rowIndex]["ModuleName"].ToString();

				ListItem li=new ListItem();
				li.Text=moduleName;
				li.Value=moduleID.ToString();
				ddlModuleList.Items.Add(li);
			}
			// Inserted after the loop so it lands at index 0, which
			// ddlModuleList_OnSelectedIndexChanged ignores.
			ddlModuleList.Items.Insert(0,new ListItem("请选择目标模块",""));
		}

		protected void ddlModuleList_OnSelectedIndexChanged(object sender,EventArgs e)
		{
			// Index 0 is the placeholder, so choosing it leaves the target list unchanged.
			if(ddlModuleList.SelectedIndex>0)
			{
				moduleID=int.Parse(ddlModuleList.SelectedValue);
				ViewState["TargetModuleID"]=moduleID;
				ddlPrivilegeList.Items.Clear();
				LoadPrivilegeTree(0);
				// Inserted after the tree so it sits at the top; value 0 stands for no parent.
				ddlPrivilegeList.Items.Insert(0,new ListItem("根权限","0"));
			}
		}

		#region 事件处理
		public void btnSubmit_Click(Object sender,EventArgs e)
		{
			// The target module comes from ViewState, stored when a module was chosen.
			int moduleID=(int)ViewState["TargetModuleID"];
			int targetPrivilegeID=int.Parse(ddlPrivilegeList.SelectedValue);

			// Types are compared as decimal strings: the stored int's ToString against the enum
			// value formatted with "d".
			if(ViewState["PrivilegeType"].ToString()==((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Button).ToString("d"))
			{
				lblResult.Text="转移失败！不能转移按钮权限！";
				return;
			}

			// A page privilege must go under a node; target 0 is the root entry.
			if(ViewState["PrivilegeType"].ToString()==((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Page).ToString("d") && targetPrivilegeID==0)
			{
				lblResult.Text="转移失败！不能将页面直接转移到根节点下！";
				return;
			}

			if(Dalrora.UPMS.Components.Privilege.MovePrivilegeBetweenModules(privilegeID,moduleID,targetPrivilegeID))
			{
				Response.Write("<script>alert('转移成功！');window.close();</script>");
				return;
			}
			else
			{
				lblResult.Text="转移失败！";
			}
		}
		#endregion

		public void btnCancel_Click(System.Object sender,System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
	}
}
