/*
 * Builds a tree from one privilege and the pages and buttons below it. Page_Load reads ModuleID
 * and ParentID from the query string. On first load LoadRootNotes fetches the usable privilege in
 * that module whose own ID equals ParentID and makes it the root. AddChildNotes then recurses
 * through usable page and button privileges sorted by name, giving each node an icon by type and a
 * delete button. Move and sort stay hidden throughout.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components.Controls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{ 
	public class SubTree : BasePage
{
		public int moduleID;
		public int parentID;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.AspTreeView aspTreeView1;

		protected void Page_Load(object sender,EventArgs e)
		{
			// 读取模块ID
			try
			{
				moduleID=int.Parse(Request.QueryString["ModuleID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>请选择一个系统模块！</font>");
				Response.End();
			}

			// 读取父结点ID
			try
			{
				parentID=int.Parse(Request.QueryString["ParentID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[ParentID]传递错误！</font>");
				Response.End();
			}
			if(!Page.IsPostBack)
			{
				LoadRootNotes();
			}
		}

		// 递归给树状结构添加节点		
		private void AddChildNotes(int parentID,AspTreeNode parentNode)
		{
			// Node-type privileges are left out here, so a node below the root is neither shown
			// nor descended into.
			DataTable dtPrrivilegeInfo=Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()+" AND ParentID="+parentID
				+" AND (PrivilegeType="+((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Page).ToString("d")+" OR PrivilegeType="+((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Button).ToString("d")+") "
				+" AND StateFlag="+((int)Dalrora.UPMS.Components.Privilege.StateFlag.Useful).ToString("d"),"PrivilegeName ASC");
			int count=dtPrrivilegeInfo.Rows.Count;
			if(count>0)
			{
				for(int rowsIndex=0;rowsIndex<count;rowsIndex++)
				{
					DataRow dr=dtPrrivilegeInfo.Rows[rowsIndex];
					AspTreeNode node=new AspTreeNode();
					node.Value=dr["PrivilegeID"].ToString();
					node.Text=dr["PrivilegeName"].ToString();
					node.Path=dr["PrivilegePath"].ToString();
					// Unlike the root, child nodes show a delete button; move and sort are hidden
					// on both.
					node.ShowMove=false;
					node.ShowSort=false;
					node.ShowDeleteButton=true;

					if(Convert.ToInt32(dr["PrivilegeType"])==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Page)
					{
						node.NodeIcon="icon-page.gif";
					}
					if(Convert.ToInt32(dr["PrivilegeType"])==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Button)
					{
						node.NodeIcon="icon-btn.gif";
					}

					AddChildNotes(int.Parse(node.Value),node);
					parentNode.Nodes.Add(node);
				}
			}
		}

		// 递归加载所有树状结构视图       
		private void LoadRootNotes()
		{
			// Filters on PrivilegeID rather than ParentID, so the privilege whose ID equals
			// ParentID becomes the root instead of its children.
			DataTable dtPrivilegeInfo=Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()
				+" AND PrivilegeID="+parentID.ToString()
				+" AND StateFlag="+((int)Dalrora.UPMS.Components.Privilege.StateFlag.Useful).ToString("d"));
			int count=dtPrivilegeInfo.Rows.Count;
			if(count>0)
			{
				for(int rowsIndex=0;rowsIndex<count;rowsIndex++)
				{
					DataRow dr=dtPrivilegeInfo.Rows[rowsIndex];
					AspTreeNode node=new AspTreeNode();
					node.Value=dr["PrivilegeID"].ToString();
					node.Text=dr["PrivilegeName"].ToString();
					node.Path=dr["PrivilegePath"].ToString();
					node.ShowMove=false;
					node.ShowSort=false;
					node.ShowDeleteButton=false;
					// A node-type root hides its edit link; page and button roots keep it and get
					// the matching icon.
					if(Convert.ToInt32(dr["PrivilegeType"])==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node)
					{
						node.ShowEdit = false;                        
					}

                    if (Convert.ToInt32(dr["PrivilegeType"]) == (int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Page)
					{
						node.NodeIcon="icon-page.gif";
					}

					if(Convert.ToInt32(dr["PrivilegeType"])==(int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Button)
					{
						node.NodeIcon="icon-btn.gif";
					}

					AddChildNotes(int.Parse(node.Value),node);
					aspTreeView1.Nodes.Add(node);
				}
			}
		}

	}
}
