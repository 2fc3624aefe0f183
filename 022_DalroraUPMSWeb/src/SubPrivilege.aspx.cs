/*
 * Reads ModuleID and ParentID from the query string, ending the response with a message if either
 * is not an integer. It then appends the module name, the parent privilege's path and a fixed
 * title to the CurrLocation breadcrumb.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.WebComponents;
namespace Dalrora.UPMS.Web
{
	public class SubPrivilege : BasePage
{
		public int moduleID;
		public int parentID;


		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Dalrora.UPMS.Components.Controls.CurrLocation CurrLocation1;
		private void Page_Load(object sender,EventArgs e)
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

			string spliter="/";
			string moduleName=Module.GetModuleNameByID(moduleID);

            // Joined with '/': the existing text, the module name, '/', the path from
            // GetPrivilegePath, then the fixed suffix.
            CurrLocation1.InnerText = CurrLocation1.InnerText + moduleName + spliter + Privilege.GetPrivilegePath(parentID, spliter) + "/设置页面及按钮权限";
		}

	}
}
