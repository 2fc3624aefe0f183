/*
 * Checks the ModuleID and PrivilegeID query values and loads that privilege's row, then redirects
 * to PrivilegeSort.aspx with the row's ParentID and the module. Any failure writes a message or
 * alert and ends the response before the redirect.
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
	///		PrivilegeSortTrans 的摘要说明。
	/// </summary>
	public class PrivilegeSortTrans : Dalrora.UPMS.WebComponents.BasePage
	{
		int			moduleID;					// 模块ID
		int			privilegeID;				// 权限ID
		protected Dalrora.UPMS.Components.Controls.Stylesheet stylesheet1;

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
				// Response.End stops the request here, so the code below never runs with an unset
				// ID.
				Response.End();
			}

			try
			{
				privilegeID	= int.Parse(Request.QueryString["PrivilegeID"]);
			}
			catch
			{
				Response.Write("<div style='padding:5px;border:solid 1px #cccccc;background-color:#f5f5f5;font-size:14px;'>参数[PrivilegeID]传递错误！</font>");
				Response.End();
			}

			// 检查传入参数的合法性
			DataRow dr = Dalrora.UPMS.Components.Privilege.GetPrivilegeRow(privilegeID);
			// An unknown or deleted privilege closes the window with an alert instead of
			// redirecting.
			if(dr == null)
			{
				JsHelper.Alert_Close("该记录不存在或已经删除！");
				Response.End();
			}

			// 执行操作
			Response.Redirect("PrivilegeSort.aspx?ParentID=" + dr["ParentID"].ToString() + "&ModuleID=" + moduleID.ToString());
		}
	}
}
