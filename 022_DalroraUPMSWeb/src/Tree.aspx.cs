/*
 * Draws the node-privilege hierarchy of the module named by ModuleID. Page_Load ends the response
 * with a message if the value is not an integer. Otherwise, on first load, LoadRootNotes adds each
 * usable node privilege with ParentID 0 as a root. AddChildNotes then recurses depth-first through
 * the usable node privileges below each one. Pages and buttons are filtered out of both queries,
 * so they never appear in this tree.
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
using Dalrora.UPMS.Components.Model;
using Dalrora.UPMS.Components.Action;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class Tree : BasePage
{
		public int moduleID;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.AspTreeView aspTreeView1;

		protected void Page_Load(object sender,EventArgs e)
		{
			try
			{
				moduleID=int.Parse(Request.QueryString["ModuleID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>请选择一个系统模块！</font>");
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
			// One query per node: the root query plus one for each of n node privileges, n+1 in
			// all.
			DataTable dtPrrivilegeInfo=Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()+" AND ParentID="+parentID
				+" AND PrivilegeType="+((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node).ToString("d")
				+" AND StateFlag="+((int)Dalrora.UPMS.Components.Privilege.StateFlag.Useful).ToString("d"));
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

					// The node's Value, the privilege ID, is parsed back to an int to become the
					// ParentID filter of the next query.
					parentNode.Nodes.Add(node);
					AddChildNotes(int.Parse(node.Value),node);
				}
			}
		}

		// 递归加载所有树状结构视图       
		private void LoadRootNotes()
		{
			// Roots are the rows with ParentID 0, the same value the move page uses for its root
			// entry.
			DataTable dtPrivilegeInfo=Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()+" AND ParentID=0"
				+" AND PrivilegeType="+((int)Dalrora.UPMS.Components.Privilege.PrivilegeType.Node).ToString("d")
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

					aspTreeView1.Nodes.Add(node);
					AddChildNotes(int.Parse(node.Value),node);
				}
			}
		}

	}
}
