/*
 * Shows the privileges of one module as an indented tree, with the module list as links to switch
 * modules. Page_Load reads ModuleID from the query string, and on the first request BindModules
 * and BindData fill the two repeaters. BindData starts with an empty table and LoadPrivileges
 * appends Node-type rows, recursing through LoadChildPrivileges so that each child row comes
 * straight after its parent. The public Format and OutLink methods turn row values into HTML, and
 * FormatLinkHref filters and encodes link targets.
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
	///		模块权限列表
	/// </summary>
	public class PrivilegeEditList : Dalrora.UPMS.WebComponents.BasePage
	{
		/// <summary>
		/// Filled by BindData in depth-first order and bound to myRepeater; null until BindData
		/// runs with a valid module.
		/// </summary>
		public DataTable Privileges;
		/// <summary>
		/// -1 means no module was given or the value could not be parsed; FormatModuleName and
		/// BindData both check it.
		/// </summary>
		public int moduleID;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
		protected System.Web.UI.WebControls.Label lblModuleInfo;
		protected System.Web.UI.WebControls.Repeater rpModules;
		protected System.Web.UI.WebControls.Label lblNote_Module;
		protected System.Web.UI.WebControls.Repeater myRepeater;
		protected System.Web.UI.WebControls.Label lblNote_Privilege;

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// int.Parse throws on a missing, non-numeric or out-of-range value, and the catch
				// turns all of these into -1.
				moduleID = int.Parse(Request.QueryString["ModuleID"]);
			}
			catch
			{
				moduleID = -1;
			}

			// Binding runs on the first request only, so postbacks do not query the database
			// again.
			if(!Page.IsPostBack)
			{
				BindModules();
				BindData();
			}
		}

		/// <summary>
		/// 绑定模块数据列表
		/// </summary>
		private void BindModules()
		{
			// An empty module table is not bound; the note label is shown in its place.
			DataTable dt = Dalrora.UPMS.Components.Module.GetModuleDataList();
			int itemCount = dt.Rows.Count;
			if(itemCount > 0)
			{
				this.rpModules.DataSource	= dt;
				this.rpModules.DataBind();
			}
			else
			{
				lblNote_Module.Text = "没有模块！";
			}
		}

		/// <summary>
		/// 格式化模块名
		/// </summary>
		/// <param name="moduleID">模块ID</param>
		/// <param name="moduleName">模块名</param>
		/// <returns>返回模块链接，当前选中的模块加粗显示</returns>
		public string FormatModuleName(int moduleID, string moduleName)
		{
			// The field this.moduleID is the selected module and the parameter is the row's
			// module; with ModuleID=3 in the URL, row 3 gets bold italics and row 5 gets a plain
			// link. moduleName goes into the HTML exactly as given.
			if(this.moduleID == moduleID)
				return "<em><b><a href='?ModuleID=" + moduleID.ToString() + "'>" + moduleName + "</a></b></em>";

			return "<a href='?ModuleID=" + moduleID.ToString() + "'>" + moduleName + "</a>";
		}
	
		// 绑定权限数据列表
		private void BindData()
		{
			// Returns before any privilege query, so with no module only the prompt is shown.
			if(moduleID == -1)
			{
				lblNote_Privilege.Text = "<div style='padding:5px;border:solid 0px #cccccc;font-size:14px;'>请选择一个系统模块，以查看权限列表或添加权限。</div>";
				return;
			}

			// The ModuleID<0 query gives a table with the same columns as the later queries, so
			// the ItemArray copies line up by position; any rows it returns stay first.
			Privileges = GetTableSchema();
			LoadPrivileges();

			if(Privileges.Rows.Count > 0)
			{
				lblModuleInfo.Text = "[" + Dalrora.UPMS.Components.Module.GetModuleNameByID(moduleID) + "]模块下的节点权限数据";

				// 绑定数据
				myRepeater.DataSource	= Privileges.DefaultView;
				myRepeater.DataBind();
			}
			else
			{
				// With no node privileges, a link to PrivilegeEdit.aspx for this module is
				// offered.
				lblNote_Privilege.Text	= "<div style='padding:5px;border:solid 0px #cccccc;font-size:14px;'>没有属于模块[" + Dalrora.UPMS.Components.Module.GetModuleNameByID(moduleID) + "]的节点权限，<em><a href='PrivilegeEdit.aspx?ModuleID=" + moduleID.ToString() + "'>[添加权限]</a></em></div>";
			}
		}

		private DataTable GetTableSchema()
		{
			return Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID<0");
		}

		private void LoadPrivileges()
		{
			// Only top-level rows (ParentID=0) of Node type in this module start the tree.
			DataTable dtTopPrivileges = Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID=" + moduleID.ToString() + " AND ParentID=0 AND PrivilegeType=" + (int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node);
			int itemCount = dtTopPrivileges.Rows.Count;
			if(itemCount > 0)
			{
				for(int i = 0; i < itemCount; i++)
				{
					// ItemArray copies the values by column position into Privileges.
					Privileges.Rows.Add(dtTopPrivileges.Rows[i].ItemArray);

					int privilegeID = (Int32)dtTopPrivileges.Rows[i]["PrivilegeID"];
					// Recursing before the next sibling gives pre-order: top nodes A and C, with B
					// under A, come out as A, B, C.
					LoadChildPrivileges(privilegeID);
				}
			}
		}

		/// <summary>
		/// Runs one query per node; the recursion stops only at a node with no Node-type children.
		/// </summary>
		private void LoadChildPrivileges(int parentID)
		{
			DataTable dt = Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID=" + moduleID.ToString() + " AND ParentID=" + parentID + " AND PrivilegeType=" + (int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node);
			int itemCount = dt.Rows.Count;
			if(itemCount > 0)
			{
				for(int i=0;i<itemCount;i++)
				{
					Privileges.Rows.Add(dt.Rows[i].ItemArray);

					int privilegeID = (Int32)dt.Rows[i]["PrivilegeID"];
					LoadChildPrivileges(privilegeID);
				}
			}
		}

		/// <summary>
		/// Each depth level adds three non-breaking spaces before the bullet image, so depth 2
		/// gives nine. The "d" format turns the Invalid enum value into plain decimal digits, which
		/// are compared with stateFlag as strings; a match appends the red disabled marker.
		/// </summary>
		public string FormatPrivilegeName(string privilegeName, int privilegeDepth, string stateFlag)
		{
			string spaceString = "";
			for(int i=0;i<privilegeDepth;i++)
			{
				spaceString += "&nbsp;&nbsp;&nbsp;";
			}
			spaceString += "<img src=\"../Images/Controls/AspTreeView/li.gif\" border=\"0\" align=\"absmiddle\" /> ";

			if(stateFlag == ((int)Dalrora.UPMS.Components.Privilege.StateFlag.Invalid).ToString("d"))
			{
				privilegeName += "<font color='red'>[停用]</font>";
			}

			return spaceString + privilegeName;
		}

		public string OutLink(string target, string defaultPageURL)
		{
			string output = "";
			//在绑定过程中，对Target添加外连接图标
			if(target.Trim().ToLower() == "_blank")
			{
				output = "<a href=\""+FormatLinkHref(defaultPageURL)+"\" target='_blank'> <img src=\"../Images/Controls/AspTreeView/outlink.jpg\" border=\"0\" align=\"absmiddle\" /></a>";
			}
			return output;
		}

		private static string FormatLinkHref(string url)
		{
			string value = url == null ? String.Empty : url;
			int colon = value.IndexOf(':');
			if(colon >= 0)
			{
				int delimiter = value.IndexOfAny(new char[] { '/', '?', '#' });
				if(delimiter < 0 || colon < delimiter)
				{
					string scheme = value.Substring(0, colon).Trim().ToLower();
					if(scheme != "http" && scheme != "https")
					{
						return "#";
					}
				}
			}
			return HttpUtility.HtmlAttributeEncode(value);
		}
	}
}
