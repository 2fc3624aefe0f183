/*
 * Shows, in a GridView, the privileges of one module that share a parent, taken from the ModuleID
 * and ParentID query values. A row moves up or down through Privilege.PrivilegeSort when its image
 * button is clicked. Page_Load ends the response with a message if either value is not an integer
 * and binds on first load, and Sort rebinds after every click.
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
using System.Drawing;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class PrivilegeSort : BasePage
{
		private int moduleID;
		private int parentID;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
		protected System.Web.UI.WebControls.GridView myGridView;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				moduleID=int.Parse(Request.QueryString["ModuleID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[ModuleID]传递错误！</font>");
				Response.End();
			}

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
				BindData();
			}

			myGridView.BorderColor=System.Drawing.ColorTranslator.FromHtml(AppTheme.MainBorderColor);
			myGridView.Attributes.Add("bordercolor",AppTheme.MainBorderColor);
		}

		private void BindData()
		{
			DataTable dt=Dalrora.UPMS.Components.Privilege.GetPrivilegeDataList("WHERE ModuleID="+moduleID.ToString()+" AND ParentID="+parentID.ToString());
			myGridView.DataSource=dt;
			myGridView.DataBind();
		}

		#region 事件响应
		public void Sort(object sender,EventArgs e)
		{
			// The clicked ImageButton carries the direction in CommandName and the privilege ID in
			// CommandArgument; any other name moves nothing but still rebinds.
			string cmdName=((ImageButton)sender).CommandName;
			int privilegeID=int.Parse(((ImageButton)sender).CommandArgument);

			if(cmdName=="Up")
			{
				try
				{
					// Exceptions from the move are swallowed, so a failed move just shows the
					// unchanged order after the rebind.
					Dalrora.UPMS.Components.Privilege.PrivilegeSort(privilegeID,parentID,"Up");
				}
				catch
				{
				}
			}

			if(cmdName=="Down")
			{
				try
				{
					Dalrora.UPMS.Components.Privilege.PrivilegeSort(privilegeID,parentID,"Down");
				}
				catch
				{
				}
			}
			BindData();
		}
		#endregion
	}
}
